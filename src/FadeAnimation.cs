using DragonBones;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loops the "talk" clip on start, fading in over zero seconds in the "mixTalk" group so other
/// clips in that group fade out.
/// </summary>
public class FadeAnimation : MonoBehaviour
{
    public UnityArmatureComponent bones;
    // Use this for initialization
    void Start()
    {
        bones.animation.FadeIn("talk", -1, 0, 0, "mixTalk", AnimationFadeOutMode.SameGroup);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
