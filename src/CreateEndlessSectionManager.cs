/// <summary>
/// The endless road: sections follow one another through the normal road's groups in turn, always
/// AHEAD_DIS ahead of the role; sections the role has passed are removed.
/// </summary>
public class CreateEndlessSectionManager : CreateSectionManager
{
    private const float AHEAD_DIS = 180f;

    private int mGroupIndex;

    private static System.Object mLock = new System.Object();
    private static CreateEndlessSectionManager mInstance = null;
    public static new CreateEndlessSectionManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CreateEndlessSectionManager();
                }
                return mInstance;
            }
        }
    }

    protected override void OnCreateGameScene()
    {
        mGroupIndex = 0;
        OnLateUpdate(mStartPoint.z);
    }

    protected override void OnLateUpdate(float roleZ)
    {
        while (mSections.Count > 0 && roleZ - mSections[0].pEndPos.z > BEHIND_DIS)
        {
            mSections[0].Destroy();
            mSections.RemoveAt(0);
        }
        while (mEndPoint.z - roleZ < AHEAD_DIS)
        {
            AddSections(ROAD_GROUPS[mGroupIndex++ % ROAD_GROUPS.Length]);
        }
    }
}
