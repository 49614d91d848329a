/*
 * Camera logic on CL_ScaneBase setting type SuperRun and weight 1.2.
 */
using UnityEngine;



public class CL_SuperRun : CL_ScaneBase
{
    public CL_SuperRun()
    {
        mCamLogicType = ECamLogicType.SuperRun;

        mWeight = 1.2f;
    }
}
