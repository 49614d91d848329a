/*
 * Drives a camera that trails the running role. On every logic update it rereads the tunables from
 * mPTable, then moves, rotates and zooms the attached camera. FollowTarget chooses a target
 * distance and height from whether the role is rising in a jump, eases toward them, offsets the
 * role's position by them, and blends in the shake offset owned by CameraLogic. X eases
 * separately, over a time derived from how far the role moved since the last frame. OnLogicInit
 * has to run before any update so that mPTable exists.
 */
using UnityEngine;

public abstract class CL_ScaneBase : CameraLogic
{
    public class CFG
    {
        public const string MIN_DISTANCE = "MinDistance";
        public const string MAX_DISTANCE = "MaxDistance";
        public const string DISTANCE_FOLLOW_SPEED = "DistanceFollowSpeed";

        public const string MIN_HEIGHT = "MinHeight";
        public const string MAX_HEIGHT = "MaxHeight";
        public const string HEIGHT_FOLLOW_SPEED = "HeightFollowSpeed";

        public const string X_FOLLOW_SPEED = "XFollowSpeed";

        public const string ROLL_MIN_DEGREE = "RollMinDegree";
        public const string ROLL_MAX_DEGREE = "RollMaxDegree";
        public const string ROLL_SPEED = "RollSpeed";

        //增加Y轴旋转角度，X轴位置
        public const string Y_ROTATION = "YRotation";
        public const string X_LOCATION = "XLocation";
    }

    protected ParamTable mPTable;
    public ParamTable pPTable
    {
        get { return mPTable;   }
        set { mPTable = value; }
    }

    protected float mMinDistance;                           // 相机在不跳跃的情况下的最小Z坐标
    protected float mMaxDistance;                           // 相机在不跳跃的情况下的最大Z坐标
    protected float mDistanceFollowSpeed;      // 相机与玩家在Z轴方向上的跟随速度

    protected float mMinHeight;                                // 相机在不跳跃的情况下的最小Y坐标
    protected float mMaxHeight;                                // 相机在不跳跃的情况下的最大Y坐标
    protected float mHeightFollowSpeed;            // 相机与玩家在Y轴方向上的跟随速度

    protected float mXFollowSpeed;                           // 相机与玩家在X轴方向上的跟随速度

    //增加Y轴旋转角度，X轴位置
    protected float mRotation;
    /// <summary>
    /// Both values are read from the table on every update, so writes from
    /// UpdateRotationAndLocation or CameraParam take effect on the next frame.
    /// </summary>
    protected float mXLocation;

    /// <summary>
    /// The FOV eases between these bounds at mFollowFOVSpeed times deltaTime per frame.
    /// </summary>
    protected float mMinFOV = 60;
    protected float mMaxFOV = 75;
    protected float mFollowFOVSpeed = 4;

    protected float mCurrentDistance;
    protected float mCurrentHeight;
    protected Vector3 mCurrentPos = Vector3.zero;

    /// <summary>
    /// These drive the X easing: mProcessDis is the last frame's displacement, mProcessTime is the
    /// time the ease should take, and mProcessTimePass is the time elapsed since that ease began.
    /// </summary>
    protected float mProcessTime;
    protected float mProcessTimePass;
    protected float mProcessDis;

    protected float mCurrentRollDegree;

    protected Vector3 mLastPos = Vector3.zero;
    protected float mCurrentFOV = 60f;

    protected float mTargetDis;
    protected float mTargetHeight;
    protected float mTargetFollowSpeed;

    protected override void OnActive()
    {
        base.OnActive();

        if (mAttachCamera != null)
        {
			// Removing any CameraParam component stops its Update from writing editor values back
			// into mPTable while this logic runs.
			mAttachCamera.pCamera.enabled = true;
			var component = mAttachCamera.pCamera.GetComponent< CameraParam >();
			if( component != null )
			{
				GameObject.Destroy( component );
			}
        }

        mCurrentDistance = 0;
        mCurrentHeight = 0;
        mCurrentPos = Vector3.zero;

        mProcessTime = 1f;
        mProcessTimePass = 0f;
        mProcessDis = 0f;

        mCurrentRollDegree = 0;
        mLastPos = Vector3.zero;

        // Starts from the grounded targets. With the defaults that is distance 7, height 7, follow
        // speed 5.
        mTargetDis = mMaxDistance;
        mTargetHeight = mMinHeight;
        mTargetFollowSpeed = mDistanceFollowSpeed;

        mCurrentFOV = mMinFOV;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        mPTable = new ParamTable();
        // Defaults set here are overridden by any later SetFloat on mPTable, because
        // UpdateCameraParam copies the table into the fields on every update.
        mPTable.SetFloat(CFG.MIN_DISTANCE, 9);
        mPTable.SetFloat(CFG.MAX_DISTANCE, 7);
        mPTable.SetFloat(CFG.DISTANCE_FOLLOW_SPEED, 5);

        mPTable.SetFloat(CFG.MIN_HEIGHT, 7);
        mPTable.SetFloat(CFG.MAX_HEIGHT, 8);
        mPTable.SetFloat(CFG.HEIGHT_FOLLOW_SPEED, 12);

        mPTable.SetFloat(CFG.X_FOLLOW_SPEED, 4);

        // Slot 1 of the three-slot static arrays is the same slot UpdateRotationAndLocation(0)
        // uses.
        mPTable.SetFloat(CFG.Y_ROTATION, CameraParam.rotation[1]);
        mPTable.SetFloat(CFG.X_LOCATION, CameraParam.xLocation[1]);

        UpdateCameraParam();

        mCurrentDistance = mMaxDistance;
        mCurrentHeight = mMinHeight;
    }

    private void UpdateCameraParam()
    {
        mMinDistance = mPTable.GetFloat(CFG.MIN_DISTANCE);
        mMaxDistance = mPTable.GetFloat(CFG.MAX_DISTANCE);
        mDistanceFollowSpeed = mPTable.GetFloat(CFG.DISTANCE_FOLLOW_SPEED);

        mMinHeight = mPTable.GetFloat(CFG.MIN_HEIGHT);
        mMaxHeight = mPTable.GetFloat(CFG.MAX_HEIGHT);
        mHeightFollowSpeed = mPTable.GetFloat(CFG.HEIGHT_FOLLOW_SPEED);

        mXFollowSpeed = mPTable.GetFloat(CFG.X_FOLLOW_SPEED);

        mRotation = mPTable.GetFloat(CFG.Y_ROTATION);
        mXLocation = mPTable.GetFloat(CFG.X_LOCATION);
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);

        // Parameters are re-read before positioning, so table changes apply in the same frame.
        UpdateCameraParam();
        CalculateCameraPos(deltaTime);
    }

    protected virtual void CalculateCameraPos(float deltaTime)
    {
        if (mAttachCamera == null)
            return;

        // No running role means the camera stays where it is this frame.
        Role r = RoleService.Instance.GetRunningRole();
        if (null == r)
        {
            return;
        }

        FollowTarget(r, deltaTime);
        DashFOV(r, deltaTime);
    }

    protected virtual void FollowTarget(Role r, float deltaTime)
    {
        Vector3 nextPos = r.GetPos();
        Vector3 diff = nextPos - mLastPos;

        float dis = diff.magnitude; //玩家的总跳动

        // The ease restarts only when the frame displacement changes. For example, a move of 2
        // units at XFollowSpeed 4 gives a 0.5 s ease, and a steady speed keeps the ease running.
        if ( !Mathf.Approximately( dis, mProcessDis ) )
        {
            mProcessDis = dis;
            mProcessTime = mProcessDis / mXFollowSpeed;
            // A zero displacement would make the time 0, which would divide by zero in xEaseRatio,
            // so 1 second is used instead.
            if ( mProcessTime == 0 )
            {
                mProcessTime = 1;
            }
            mProcessTimePass = 0f;
        }

        mProcessTimePass += deltaTime;

        //about moving
        if (r.isRebroningGoToRoad) //复活后
        {
            mTargetDis = mMaxDistance;
            mTargetHeight = mMinHeight;
            mTargetFollowSpeed = mDistanceFollowSpeed;
        }
        else
        {
            // Rising by more than 0.01 counts as airborne. Only a jump animation or spring-up
            // switches to the jump targets: with the defaults, distance 9, height 8, speed 12.
            if (diff.y > 0.01f) //玩家在跳
            {
                if (r.pCurAnimState == EnumDataDef.AnimState.Jump || GameData.Instance.IsSpringUp)
                {
                    mTargetDis = mMinDistance;
                    mTargetHeight = mMaxHeight;
                    mTargetFollowSpeed = mHeightFollowSpeed;
                }
                else
                {
                    // In this branch diff.y is above 0.01, so only a deltaTime of float.MaxValue
                    // (the value CameraObject.ReActiveCurrentLogic passes to Update) resets the
                    // targets here. Otherwise the previous targets are kept.
                    if (diff.y == 0 || Mathf.Approximately(float.MaxValue, deltaTime))
                    {
                        mTargetDis = mMaxDistance;
                        mTargetHeight = mMinHeight;
                        mTargetFollowSpeed = mDistanceFollowSpeed;
                    }
                }
            }
            else
            {
                // Falling or holding height keeps the previous targets unless the role did not
                // move vertically at all, or the frame is the float.MaxValue step.
                if (diff.y == 0 || Mathf.Approximately(float.MaxValue, deltaTime))
                {
                    mTargetDis = mMaxDistance;
                    mTargetHeight = mMinHeight;
                    mTargetFollowSpeed = mDistanceFollowSpeed;
                }
            }
        }
		// Lerp clamps t to 1. At 0.02 s and speed 5, t is 0.1, closing 10% of the gap each frame.
		// A float.MaxValue step snaps straight to the target.
		mCurrentDistance = Mathf.Lerp(mCurrentDistance, mTargetDis, deltaTime * mTargetFollowSpeed);
		mCurrentHeight = Mathf.Lerp(mCurrentHeight, mTargetHeight, deltaTime * mTargetFollowSpeed);


		// Places the camera behind and above the role. X is zeroed because it is eased on its own
		// below.
		nextPos.z -= mCurrentDistance;
		nextPos.y += mCurrentHeight;
		nextPos.x = 0;

        // The shake offset is added before blending, so shake jitters Y and Z and is smoothed at
        // the distance follow speed.
        Vector3 shakeNextPos = (mCurrentPos + mShakeOffset);
        shakeNextPos.x = 0;

        shakeNextPos = Vector3.Lerp(shakeNextPos, nextPos, deltaTime * mDistanceFollowSpeed);

        // xEaseRatio grows past 1 once the ease duration has elapsed; Mathf.Lerp clamps it, so X
        // then sits on its target.
        float xEaseRatio = mProcessTimePass / mProcessTime;

        // X chases the role's x plus the per-road X location and the horizontal shake.
        mCurrentPos.x = Mathf.Lerp(mCurrentPos.x, (r.GetPos().x + mXLocation + mShakeOffset.x), xEaseRatio);

        {
            // Y only follows while the role is grounded, so the camera holds its height during
            // jumps and falls.
            if ( r.AnimController.IsGrounded ) mCurrentPos.y = shakeNextPos.y;
            mCurrentPos.z = shakeNextPos.z;
        }
        
        Vector3 diffTargetPos = r.GetPos() - mCurrentPos;
        diffTargetPos.x = 0;
        diffTargetPos.Normalize();

        mAttachCamera.pCamera.transform.position = mCurrentPos;

        // Pitch is a fixed base plus the camera-position angle clamped to 0–6 degrees. For
        // example, y 0.5 and z 10 gives about 2.86 degrees, for a pitch of about 19.98.
        float curRotation = 17.11779f + Mathf.Clamp(Mathf.Atan2(mCurrentPos.y, mCurrentPos.z) * Mathf.Rad2Deg, 0, 6);
		mAttachCamera.pCamera.transform.rotation = Quaternion.Euler( curRotation, mRotation, 0 );

        // Recorded after positioning, so the next frame's diff is the role's movement over one
        // frame.
        mLastPos = r.GetPos();
    }

    protected virtual void DashFOV(Role r, float deltaTime)
    {
        // While DashTime is positive the target FOV is 75, otherwise 60, with the defaults.
        float targetFOV = GameData.Instance.DashTime > 0f ? mMaxFOV : mMinFOV;
        mAttachCamera.pCamera.fieldOfView = Mathf.Lerp(mAttachCamera.pCamera.fieldOfView, targetFOV, deltaTime * mFollowFOVSpeed);
    }

    /// <summary>
    /// Takes distance, height and both positions from the given table, so following continues from
    /// those values instead of from the reset state left by OnActive.
    /// </summary>
    public override void PostCameraData(ParamTable pt)
    {
        base.PostCameraData(pt);

        mCurrentDistance = pt.GetFloat("Dis");
        mCurrentHeight = pt.GetFloat("Height");
        mLastPos = pt.GetVector3("LastPos");
        mCurrentPos = pt.GetVector3("CurPos");
    }

    public virtual void UpdateRotationAndLocation(int index)
    {
        // The index is offset by one into the three-slot arrays, so indexes -1, 0 and 1 select
        // slots 0, 1 and 2.
        mPTable.SetFloat(CFG.Y_ROTATION, CameraParam.rotation[index+1]);
        mPTable.SetFloat(CFG.X_LOCATION, CameraParam.xLocation[index+1]);
    }
}
