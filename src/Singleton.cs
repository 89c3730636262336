using UnityEngine;

/// <summary>
/// 单例：场景里已有的实例；场景里没有时，新建一个物体挂上它。
/// The instance is looked up again once its object was destroyed (by a scene load, say).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
