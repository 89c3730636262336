/*
 * Moves a DragonBones finger animation to a point to hint a click, and parks it at a fixed
 * position when it is hidden. A completion listener hides it again once the click animation
 * finishes.
 */
using UnityEngine;
using DragonBones;

public class TipsClick : Singleton<TipsClick> {
    public UnityArmatureComponent finger;
    void Start() {
        finger.AddEventListener("complete", HandleEvent);
        transform.position = new Vector3(192, 108, 0);
    }

    public void ShowFinger(Vector2 pos) {
        transform.position = pos;
        // Plays the click animation with a play count of 10; the complete event then calls
        // CloseFinger.
        finger.animation.Play("click", 10);
    }

    public void CloseFinger() {
        finger.animation.Stop("click");
        transform.position = new Vector3(192, 108, 0);
    }

    private void HandleEvent(string type, EventObject eventObject) {
        switch (type) {
            case "complete":
                switch (eventObject.animationState.name) {
                    case "click":
                        CloseFinger();
                        break;
                }
                break;
        }
    }
}
