/*
 * Camera logic on CL_ScaneBase setting type Fly and weight 1.3.
 */
using UnityEngine;

/*飞行*/
public class CL_Fly : CL_ScaneBase
{
    public CL_Fly()
    {
        mCamLogicType = ECamLogicType.Fly;

        mWeight = 1.3f;
    }
}
