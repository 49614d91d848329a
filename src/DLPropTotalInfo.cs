using UnityEngine;

/// <summary>
/// One prop detail to show: where it is shown, which event, and the world point it comes from.
/// </summary>
public class DLPropTotalInfo
{
    public UseInScope pScope;
    public DLGameInfo pInfo;
    public Vector3 pPos;

    public DLPropTotalInfo(UseInScope scope, DLGameInfo info, float x, float y, float z)
    {
        pScope = scope;
        pInfo = info;
        pPos = new Vector3(x, y, z);
    }
}
