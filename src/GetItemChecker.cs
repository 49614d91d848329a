/*
 * Handles the player's trigger contacts with objects on physics layer 17, matching the collider by
 * name. Side walls push the running role one lane back the other way. The front wall is a fatal
 * hit: during a dash it ends the run and starts a rebirth, and otherwise it takes 100 HP.
 */
using UnityEngine;
public class GetItemChecker : MonoBehaviour
{
    ItemBase item;
    public GetItemChecker()
    {
    }
    void OnTriggerEnter(Collider col)
    {
        // Side walls push the role away from the wall: Wall_L passes +1 and Wall_R passes -1, the
        // same values a right or left gesture passes to MoveLeftOrRight.
        if (col.gameObject.layer == 17)
        {
            if (col.name == "Wall_L")
            {
                RoleService.Instance.GetRunningRole().MoveLeftOrRight(1);
            }
            else if (col.name == "Wall_R")
            {
                RoleService.Instance.GetRunningRole().MoveLeftOrRight(-1);
            }
            else if (col.name == "Wall_F")
            {

                // Once the run is lost, further front-wall contacts are ignored, so the death
                // handling runs at most once.
                if (GameData.Instance.IsLose)
                {
                    return;
                }
                GameData.Instance.DeadType = EnumDataDef.DeadType.FrontColliderDead;
                // A positive DashTime means the role is dashing. It dies at once: buffs are
                // removed, the dash is undone and Reborn is called. Without a dash the hit goes
                // through MinusHp instead.
                if (GameData.Instance.DashTime > 0.0f)
                {
                    GameData.Instance.IsLose = true;
                    RoleService.Instance.GetRunningRole().CheckStateAndRemove();
                    RoleService.Instance.GetRunningRole().DeDash();
                    RoleService.Instance.GetRunningRole().Reborn();
                }
                else
                {
                    GameData.Instance.MinusHp(100);
                }
            }
        }
        else if (col.gameObject.layer == 18)
        {
            ObstacleBase obst = col.gameObject.GetComponent<ObstacleBase>();
            if (null == obst)
            {
                return;
            }
        }

    }


}
