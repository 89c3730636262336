/*
 * Passes each 2D trigger contact with a collider tagged stain to the assigned Stains object.
 */
using UnityEngine;
using UnityEngine.UI;
public class Brush : MonoBehaviour
{

    public Stains stains;

    /// <summary>
    /// 检测接触
    /// </summary>
    /// <param name="collider"></param>
    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "stain")
        {
            stains.TouchObject(collider.gameObject);
        }
    }
}
