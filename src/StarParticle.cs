/*
 * Plays one of two star particle effects and hides the other, so only the requested size shows.
 */
using UnityEngine;

public class StarParticle : Singleton<StarParticle> {
    public ParticleSystem bigStar;
    public ParticleSystem smallStar;

    void Start() {
    }

    void Update() {
    }

    /// <summary>
    /// Types other than big and small do nothing.
    /// </summary>
    public void Play(StarParticleType type) {
        switch (type) {
            case StarParticleType.big:
                bigStar.gameObject.SetActive(true);
                bigStar.Play();
                smallStar.gameObject.SetActive(false);
                break;
            case StarParticleType.small:
                smallStar.gameObject.SetActive(true);
                smallStar.Play();
                bigStar.gameObject.SetActive(false);
                break;
        }
    }
}
