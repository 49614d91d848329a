/*
 * Camera logic on CameraLogic with type Static and weight 5.0 that disables the attached camera
 * when activated.
 */
using UnityEngine;



public class CL_Static : CameraLogic
{
    public CL_Static()
    {
        mCamLogicType = ECamLogicType.Static;

        mWeight = 5.0f;
    }

 

    protected override void OnActive()
    {
        base.OnActive();

        if (mAttachCamera != null)
        {
            mAttachCamera.pCamera.enabled = false;
        }
    }
}
