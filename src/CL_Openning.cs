/*
 * Opening camera logic: activation enables the attached camera and puts it at a fixed pose, and
 * logic init sets its distance, height and follow-speed tuning. FollowTarget is overridden with an
 * empty body.
 */
using UnityEngine;

public class CL_Openning : CL_ScaneBase
{
    public CL_Openning()
    {
        mCamLogicType = ECamLogicType.Openning;

        mWeight = 2.0f;
    }


    protected override void OnActive()
    {
        //激活开场摄像机
        if (mAttachCamera != null)
        {
            mAttachCamera.pCamera.enabled = true;

            // X comes from GameShowUnit.Default_Game_ShowPos, while height 1.92 and depth -10 are
            // fixed.
            mAttachCamera.pCamera.transform.position = new Vector3(GameShowUnit.Default_Game_ShowPos.x, 1.92f, -10.0f);
            mAttachCamera.pCamera.transform.rotation = Quaternion.identity;
        }
    }

    protected override void OnDeactive()
    {
        base.OnDeactive();
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mMinDistance = 9.754f;
        mMaxDistance = 3.754f;
        mDistanceFollowSpeed = 5.0f;

        mMinHeight = 1.8f;
        mMaxHeight = 7.8f;
        mHeightFollowSpeed = 12.0f;

        mXFollowSpeed = 3.0f;

        // The values start at the 3.754 distance and the 1.8 height set just above.
        mCurrentDistance = mMaxDistance;
        mCurrentHeight = mMinHeight;
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);

        
    }

    protected override void FollowTarget(Role r, float deltaTime)
    {
       
    }
}
