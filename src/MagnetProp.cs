using UnityEngine;

public class MagnetProp : FuncProp
{
    /// <summary>
    /// After the base pickup handling, the running role gets a magnet using this prop's mId.
    /// </summary>
    protected override void OnGetItem(float sqrtDis)
    {
        base.OnGetItem(sqrtDis);
        RoleService.Instance.GetRunningRole().Magnet(mId);
    }
}
