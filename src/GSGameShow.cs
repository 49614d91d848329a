/*
 * Plays a timed intro scene for the current role away from the main scene. OnInit loads the role's
 * camera-path, character and boss prefabs and the pass background under one root, and starts two
 * sounds. OnUpdate starts their animations on the first active frame, shows screen effect 10007 at
 * 4.0 seconds and calls the finish callback at 4.5 seconds. UpdateCamera copies the camera-path
 * pose of the last constructed unit onto a given camera.
 */
using UnityEngine;

public delegate void OnGameShowFinish();
public class GameShowUnit : ObjectBase
{
    /// <summary>
    /// Total run length: once elapsed time reaches it the callback fires and the unit stops
    /// updating.
    /// </summary>
    private const float TOTAL_TIME = 4.5f;
    //开场时间
    private const float GAME_OPENNING_TIME = 4.0f;
    /// <summary>
    /// The pass's lightmap value is appended to this path to pick the background prefab.
    /// </summary>
    private const string GAME_SHOW_BACK_GROUND = "Prefabs/GameScene/GameShow/BackGround";
    private OnGameShowFinish mCallBack;
    private float mTimePass = 0;
    private bool mIsActive = false;
    private GameObject mRoot = null;
    private GameObject mCharacter = null;
    private GameObject mBoss = null;
    private GameObject mBackground = null;
    private bool mShowGameOpenning = false;
    /// <summary>
    /// Root position for the intro, 1000 units along x.
    /// </summary>
    public static Vector3 Default_Game_ShowPos = new Vector3(1000, 0, 0);
    /// <summary>
    /// Set by the constructor, so UpdateCamera reads the most recently constructed unit.
    /// </summary>
    private static GameShowUnit mInstance = null;
    protected override void OnInit()
    {
        base.OnInit();
        mRoot = new GameObject("GameShowUnit");
        mRoot.transform.position = Default_Game_ShowPos;
        int roleId = DataCenter.Instance.RoleDataHandle.curRoleID;
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Characters/" + roleId + "_Len"));
        go.transform.SetParent(mRoot.transform, false);
        mCameraAnimation = go.GetComponent<Animation>();
        // Rewound and stopped so the camera path starts from its beginning when the first OnUpdate
        // plays it.
        mCameraAnimation.Rewind();
        mCameraAnimation.Stop();
        //主角
        mPathwayTransform = go.transform.Find("Camera001");
        mCharacter = GameObject.Instantiate(Resources.Load<GameObject>(string.Format("Prefabs/Characters/{0}", roleId + "_1x1")));
        mCharacter.transform.SetParent(mRoot.transform, false);
        mCharacterAnimator = mCharacter.GetComponent<Animator>();
        //Boss
        mBoss = GameObject.Instantiate(Resources.Load<GameObject>(string.Format("Prefabs/Characters/{0}", "boss_" + roleId)));
        mBoss.transform.SetParent(mRoot.transform, false);
        mBossAnimator = mBoss.GetComponent<Animator>();
        //背景
        PassData pd = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass];
        mBackground = GameObject.Instantiate(Resources.Load<GameObject>(GAME_SHOW_BACK_GROUND + pd.lightmap));
        // Parented to the character rather than the root, so it moves with the character's
        // transform.
        mBackground.transform.SetParent(mCharacter.transform, false);
        Transform lisTrans = CameraManager.Instance.pMainCamera.pCamera.transform;
        AudioManager.Instance.PlayAudio("chuchang2", lisTrans, false, true, EnumDataDef.AudioType.Sound, 0.0f);
        AudioManager.Instance.PlayAudio("gameOpenning", lisTrans, false, true, EnumDataDef.AudioType.Sound, 0.0f);
        mIsActive = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (null != mCharacter)
        {
            GameObject.Destroy(mCharacter);
        }
        if (null != mBackground)
        {
            GameObject.Destroy(mBackground);
        }

        // Destroying the root also removes its children, including the boss and camera-path
        // objects.
        if (null != mRoot)
        {
            GameObject.Destroy(mRoot);
        }
        mCharacter = null;
        mBackground = null;
        mRoot = null;
    }

    public void SetCallBack(OnGameShowFinish callback)
    {
        mCallBack = callback;
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (mIsActive)
        {
            mTimePass += deltaTime;
            // Animations start on the first active update rather than in OnInit.
            if (!isPlaying)
            {
                mCameraAnimation.Play();
                mCharacterAnimator.SetTrigger("InterludeTrigger");
                mBossAnimator.SetTrigger("Trigger");
                isPlaying = true;
            }
            if (mTimePass >= GAME_OPENNING_TIME && !mShowGameOpenning)
            {
                ScreenEffectManager.Instance.CreateScreenEffect(10007);
                mShowGameOpenning = true;
            }
            if (mTimePass >= TOTAL_TIME)
            {
                // Without a callback the closing sound is skipped, but the unit still goes
                // inactive.
                if (mCallBack != null)
                {
                    mCallBack();
                    Transform lisTrans = CameraManager.Instance.pMainCamera.pCamera.transform;
                    AudioManager.Instance.PlayAudio("chuchang", lisTrans, false, true, EnumDataDef.AudioType.Sound, 0.0f);
                }
                mIsActive = false;
            }
        }
    }

    private bool isPlaying = false;
    private Animation mCameraAnimation = null;
    private Transform mPathwayTransform = null;
    private Animator mCharacterAnimator = null;
    private Animator mBossAnimator = null;
    /// <summary>
    /// Requires OnInit to have run on the latest instance, since the pose comes from its Camera001
    /// child; the 180-degree turn about y makes the camera face opposite to that child.
    /// </summary>
    public static void UpdateCamera(Transform cameraTransform)
    {
        cameraTransform.position = mInstance.mPathwayTransform.position;
        cameraTransform.rotation = mInstance.mPathwayTransform.rotation;
        cameraTransform.Rotate(new Vector3(0, 180, 0));
    }

    public GameShowUnit()
    {
        mInstance = this;
    }
}
