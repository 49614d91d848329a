/// <summary>
/// Commands on the run's state.
/// </summary>
public static class GameCommand
{
    /// <summary>
    /// Adds value to the run's record of the prop id (GameData.GameOtherInfo).
    /// </summary>
    public static void AddValueByPropID(int propID, int value)
    {
        int count;
        GameData.Instance.GameOtherInfo.TryGetValue(propID, out count);
        GameData.Instance.GameOtherInfo[propID] = count + value;
    }
}
