/// <summary>
/// Camera logic types; CameraObject builds one logic per type on first request.
/// </summary>
public enum ECamLogicType
{
    Normal,
    DivingBoard,
    SuperRun,
    Fly,
    Openning,
    Static,
}
