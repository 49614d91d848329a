/*
 * Each frame, after the base picks the animation, slides the attached monster toward negative z at
 * its run speed once its current animation has started. It also keeps the monster on the ground
 * below it or lets it fall, and recycles it below y = -3.
 */
using UnityEngine;

public abstract class DLML_Move : DLMonsterLogic
{
    protected override void UpdateAction(float deltaTime, float dis, Vector3 disVec)
    {
        base.UpdateAction(deltaTime, dis, disVec);

        if (null != mAnimationState)
        {
            if (mAnimationState.time > 0 && mAttachObstacle.pIsActive)
            {
                Vector3 pos = mAttachObstacle.transform.position;

                RaycastHit hit;
                // Casts straight down from a point above the monster and hits only layer 13.
                if (Physics.Raycast(mAttachObstacle.transform.position + mRayCastOffset, Vector3.down, out hit, float.MaxValue, 1 << 13))
                {
                    pos.y = hit.point.y + 0.45f;
                }
                else
                {
                    // With no ground below, the monster sinks 10 units per second.
                    pos.y -= 10f * deltaTime;
                }

				pos.z -= mAttachObstacle.mRunSpeed * deltaTime;

                mAttachObstacle.transform.position = pos;
            }

            if (mAttachObstacle.transform.position.y < -3f)
            {
                mAttachObstacle.Recycle(true);
            }
        }
    }
}
