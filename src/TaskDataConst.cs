public class TaskDataConst
{
    /// <summary>
    /// Goal ids of a run, each a bit of GameData's reached goals.
    /// </summary>
    public enum TargetType
    {
        TARGET_AKEYTASK_COUNT_2,
    }
}
