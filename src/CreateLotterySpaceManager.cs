using UnityEngine;

/// <summary>
/// The lottery space lies beside the road; its lanes are offset by its start point.
/// </summary>
public class CreateLotterySpaceManager
{
    public static readonly Vector3 LOTTERY_START_POS = new Vector3(500f, 0f, 0f);
}
