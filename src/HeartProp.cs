/*
 * Heart pickup: after base prop handling, it adds one HP at the prop's position.
 */
using UnityEngine;

public class HeartProp : FuncProp
{
    protected override void OnGetItem(float sqrDis)
    {
        base.OnGetItem(sqrDis);
        GameData.Instance.AddHp(1, transform.position.x, transform.position.y, transform.position.z);
    }
}
