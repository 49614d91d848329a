/*
 * Star pickup: after the shared prop pickup, the ids 10001, 10002 and 10003 each add one to the
 * gold, silver or copper star count and send one matching endless-task message.
 */
using UnityEngine;
using EnumDataDef;

public class VenusProp : PropsBase
{
    public VenusProp()
    {

    }

    protected override void OnGetItem(float sqrDis)
    {
        base.OnGetItem(sqrDis);

        // Any other id gets only the base pickup behaviour.
        switch (mId)
        {
            case 10001:
                {
                    GameData.Instance.GoldStarNum++;
                    EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.GoldenStar, 1);
                }
                break;
            case 10002:
                {
                    GameData.Instance.SilverStarNum++; 
                    EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SilverStar, 1);
                }
                break;
            case 10003:
                {
                    GameData.Instance.CopperStarNum++; 
                    EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.CopperStar, 1);
                }
                break;
        }
    }
}
