/*
 * Holds a Vector3 position together with a mode state string.
 */
using UnityEngine;

public class PositionData : AbstractStruct
{
    public PositionData()
        : base()
    {
    }
    public Vector3 Position { get; set; }
    public string modeState { get; set; }
}
