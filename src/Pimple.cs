/*
 * Hides a pimple when hit. Once no child of the patient's objPimple is still shown, it ends the
 * current phase with small stars.
 */
using UnityEngine;

/// <summary>
/// 痘痘：被打中就破掉（隐藏）；objPimple 下没有痘痘了，打痘针完成当前阶段。
/// </summary>
public class Pimple : MonoBehaviour
{
    public void Boom(ItemIcon itemIcon)
    {
        gameObject.SetActive(false);
        Transform pimples = Singleton<SickMan>.Instance.objPimple.transform;
        // The hit pimple was hidden first, so any child still shown is another pimple and stops
        // the check.
        for (int i = 0; i < pimples.childCount; i++)
        {
            if (pimples.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        itemIcon.Disable(StarParticleType.small);
        Singleton<SickMan>.Instance.FinishedCurPhase();
    }
}
