/*
 * Moving trap obstacle. Each movement step while active first applies gravity, snapping to the
 * ground by raycast or falling, then advances along z by mMoveSpeed and writes the result to the
 * transform. Collision resolution follows the road block rules, with two changes: mRadius is the
 * lower height bound, and an extra mRadius is added before a high offset counts as a clean pass.
 */
using UnityEngine;
using EnumDataDef;

public abstract class OrganTrapBase : DynamicTrapObstacle
{
	/// <summary>
	/// Rays start 5 units above the object, so ground up to 5 units above its center is still
	/// found.
	/// </summary>
	protected Vector3 mRayCastOffset = new Vector3(0, 5f, 0);

    [SerializeField]
    [Tooltip("越过障碍的类型")]
    public ERoadPass mRoadPassSide;

    [SerializeField]
    [Tooltip("是否使用重力")]
    public bool mUseGravity = false;

    [SerializeField]
    [Tooltip("滚动半径")]
    public float mRadius = 0.45f;

    protected override void MovingObstacle(float deltaTime)
    {
        if (mIsActive)
        {
            // Gravity runs before movement, so the raycast samples the ground under the current
            // position, not the moved one.
            Vector3 position = Process_Gravity(transform.position, deltaTime);
            position = Process_Move(position, deltaTime);
            Apply(position);
        }
    }

    protected virtual Vector3 Process_Gravity(Vector3 currentPos, float deltaTime)
    {
        if (mUseGravity)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position + mRayCastOffset, Vector3.down, out hit, float.MaxValue, 8192))
            {
                // On a hit, the object rests with its center mRadius above the surface; ground at
                // y 2 with radius 0.45 gives y 2.45.
                currentPos.y = hit.point.y + mRadius;
            }
            else
            {
                // With no ground below, the object sinks 10 units per second, e.g. 0.2 units for a
                // 0.02 s step.
                currentPos.y -= 10f * deltaTime;
            }
        }
        return currentPos;
    }

    protected virtual Vector3 Process_Move(Vector3 currentPos, float deltaTime)
    {
        // mMoveSpeed is in units per second along world z; a speed of 5 over 0.1 s moves 0.5.
        currentPos.z += mMoveSpeed * deltaTime;
        return currentPos;
    }

    protected void Apply(Vector3 currentPos)
    {
        transform.position = currentPos;
    }

    protected override void OnGetItem(Vector3 deltaDis)
    {
        Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return;
        }
        if (mIsActive)
        {
            if (GameData.Instance.DashTime > 0 || GameData.Instance.IsShield)
            {
                base.OnGetItem(deltaDis);
            }
            else
            {
                if (CalculateCollisionDistance(deltaDis))
                {
                    mIsPerfect = true;

                    bool hit = true;
                    float dis = Misc.Abs(deltaDis.y);
                    switch (mRoadPassSide)
                    {
                        case ERoadPass.UpSide:
                            // With mRadius 0.45 and ZDepthCollisionDis.y 3: dis 2 is a perfect,
                            // 0.3 is a hit, 3.2 is a hit because it is below 3.45, and 3.5 is a
                            // clean pass.
                            if (dis > mRadius && dis < ZDepthCollisionDis.y)
                            {
                                GetPerfectScore();
                                Debug.Log(dis);
                                hit = false;
                            }else if (dis >= ZDepthCollisionDis.y + mRadius)
                            {
                                Debug.Log(dis);
                                hit = false;
                            }
                            break;
                        case ERoadPass.UpAndDownSide:
                            if ((dis > mRadius && dis < ZDepthCollisionDis.y) 
                                || (role.pCurAnimState == AnimState.Down 
                                && dis < ZDepthCollisionDis.y))
                            {
                                GetPerfectScore();
                                hit = false;
                            }
                            else if (dis >= ZDepthCollisionDis.y + mRadius)
                            {
                                hit = false;
                            }
                            break;
                        // NoPass always leaves hit true.
                        case ERoadPass.NoPass:
                            break;

                        // The role avoids the hit only when it is in the Down state and dis is
                        // below ZDepthCollisionDis.y.
                        case ERoadPass.DownSide:
                            if (role.pCurAnimState == AnimState.Down
                                && dis < ZDepthCollisionDis.y)
                            {
                                GetPerfectScore();
                                hit = false;
                            }
                            break;
                    }

                    if (hit)
                    {
                        RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true, mHitCostHP);
                    }

                    mIsActive = false;
                }
            }
        }
    }
}
