using System.Collections.Generic;

/// <summary>
/// One pass (level): run speed, intro background, goal modes and the goal texts of stars 2 and 3.
/// </summary>
public class PassData : ConfigDataT<PassData>
{
    public static readonly string fileName = "Data/XML/PassData";
    public int id { get; set; }
    public float RunRate { get; set; }
    public string lightmap { get; set; }
    public Dictionary<int, int> gameMode { get; set; }
    public string star2Content { get; set; }
    public string star3Content { get; set; }
}
