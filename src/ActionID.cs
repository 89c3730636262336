/// <summary>
/// Eight action steps, numbered 0 (openDoor) to 7 (waitToGame) in declared order.
/// </summary>
public enum ActionID
{
    openDoor,
    closeDoor,
    moveToDoctor,
    findDoctor,
    roleTalk,
    doctorTalk,
    doctorTalkOver,
    waitToGame
}
