/*
 * A Unity component for tuning the main camera at runtime. In Awake it reads the follow parameters
 * from the param table of the main camera's current logic into inspector fields. In Update it
 * writes them back, together with the rotation and X location for the current road. CL_ScaneBase
 * rereads that table on every update, so edits show immediately. It depends on CameraManager
 * having a main camera whose active logic is a CL_Normal.
 */
using UnityEngine;

[AddComponentMenu("[灵兽]/相机参数调整")]
public class CameraParam : MonoBehaviour
{
    private ParamTable mPTable;
    
    public float minDistance;
    public float maxDistance;
    public float minHeight;
    public float maxHeight;

    private float heightFollowSpeed;
    /// <summary>
    /// Private fields are not shown in the inspector, so these two only pass back the values read
    /// in Awake.
    /// </summary>
    private float distanceFollowSpeed;

    public float xFollowSpeed;      // 相机与玩家在X轴方向上的跟随速度
        
    //增加Y轴旋转角度，X轴位置
    public static float[] rotation = new float[3];
    /// <summary>
    /// Static and shared by every instance. The three slots are indexed by road index plus one, and
    /// CL_ScaneBase reads the same arrays.
    /// </summary>
    public static float[] xLocation = new float[3];

    //记录当前所在道路
    int currentRoadIndex = 0;

    //-------------------------------------------------------------

    void Awake()
    {
        // The cast throws if the main camera's current logic is not a CL_Normal.
        mPTable = ((CL_Normal)CameraManager.Instance.pMainCamera.pCameraLogic).pPTable;
        minDistance = mPTable.GetFloat("MinDistance");
        maxDistance = mPTable.GetFloat("MaxDistance");
        distanceFollowSpeed = mPTable.GetFloat("DistanceFollowSpeed");

        minHeight = mPTable.GetFloat("MinHeight");
        maxHeight = mPTable.GetFloat("MaxHeight");
        heightFollowSpeed = mPTable.GetFloat("HeightFollowSpeed");
        xFollowSpeed = mPTable.GetFloat("XFollowSpeed");
    }

    void Update()
    {
        mPTable.SetFloat("MinDistance", minDistance);
        mPTable.SetFloat("MaxDistance", maxDistance);
        mPTable.SetFloat("DistanceFollowSpeed", distanceFollowSpeed);

        mPTable.SetFloat("MinHeight", minHeight);
        mPTable.SetFloat("MaxHeight", maxHeight);
        mPTable.SetFloat("HeightFollowSpeed", heightFollowSpeed);

        mPTable.SetFloat("XFollowSpeed", xFollowSpeed);

        // Overwrites the table every frame, which takes precedence over values set by
        // CL_ScaneBase.UpdateRotationAndLocation while this component exists.
        mPTable.SetFloat(CL_ScaneBase.CFG.Y_ROTATION, rotation[currentRoadIndex+1]);
        mPTable.SetFloat(CL_ScaneBase.CFG.X_LOCATION, xLocation[currentRoadIndex+1]);
    }

    public void UpdateRotationAndLocation(int index)
    {
        // Only records the index; the table is updated on the next Update.
        currentRoadIndex = index;
    }
}
