/*
 * After base pickup handling, gives the running role a shield.
 */
using UnityEngine;

public class ShieldProp : FuncProp
{
    protected override void OnGetItem(float sqrDis)
    {
        base.OnGetItem(sqrDis);
        RoleService.Instance.GetRunningRole().Shield();
    }
}
