/*
 * Camera logic on CL_ScaneBase setting type DivingBoard and weight 1.1.
 */
using UnityEngine;

public class CL_DivingBoard : CL_ScaneBase
{
    public CL_DivingBoard()
    {
        mCamLogicType = ECamLogicType.DivingBoard;

        mWeight = 1.1f;
    }
}
