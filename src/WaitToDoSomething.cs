/*
 * Runs an action after a delay on a coroutine of this singleton. The action never runs if this
 * object is destroyed or deactivated before the wait ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 延时执行：seconds 秒（游戏时间）后执行 action。
/// </summary>
public class WaitToDoSomething : Singleton<WaitToDoSomething>
{
    public void DoThis(float seconds, System.Action action)
    {
        StartCoroutine(Wait(seconds, action));
    }

    IEnumerator Wait(float seconds, System.Action action)
    {
        // WaitForSeconds counts scaled time, so a timeScale of 0 holds the action back.
        yield return new WaitForSeconds(seconds);
        action();
    }
}
