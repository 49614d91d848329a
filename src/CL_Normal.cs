/*
 * Camera logic on CL_ScaneBase setting type Normal and weight 1.0.
 */
using UnityEngine;


public class CL_Normal : CL_ScaneBase
{
    public CL_Normal() 
    {
        mCamLogicType = ECamLogicType.Normal;

        mWeight = 1.0f;
    }
}
