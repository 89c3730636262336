using UnityEngine;

/// <summary>
/// 病床场景的道具栏，道具的父物体。
/// </summary>
public class GameUI : Singleton<GameUI>
{
}
