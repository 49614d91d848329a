using EnumDataDef;

/// <summary>
/// Counts run events toward the player's current endless task.
/// </summary>
public class EndlessTaskManager
{
    private static System.Object mLock = new System.Object();
    private static EndlessTaskManager mInstance = null;
    public static EndlessTaskManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new EndlessTaskManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Only a message of the current task's kind counts, while that task is in progress (state 1).
    /// Distance messages carry the distance reached, the others an increase. Reaching the task's
    /// parameter makes it claimable (state 2).
    /// </summary>
    public void SendTaskMsg(EndlessTaskType type, int value)
    {
        PlayerData player = DataCenter.Instance.PlayerData;
        MissionNoEndData task;
        if (!ConfigDataT<MissionNoEndData>.dataMap.TryGetValue(player.curEndlessTaskID, out task) || task.type != type
            || player.EndlessState[task.id] != 1)
        {
            return;
        }
        player.CurEndlessTaskCnt = type == EndlessTaskType.Distance ? System.Math.Max(player.CurEndlessTaskCnt, value) : player.CurEndlessTaskCnt + value;
        if (player.CurEndlessTaskCnt >= task.parameter)
        {
            player.EndlessState[task.id] = 2;
        }
    }
}
