/*
 * After base pickup handling, calls the running role's Magnet with mId.
 */
using UnityEngine;

public class MagnetProp : FuncProp
{
    protected override void OnGetItem(float sqrDis)
    {
        base.OnGetItem(sqrDis);
        RoleService.Instance.GetRunningRole().Magnet(mId);
    }
}
