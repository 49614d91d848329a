/// <summary>
/// The battle space: a short road of monsters from the start point, won past pEndPoint.
/// </summary>
public class CreateBattleSpaceManager : CreateSectionManager
{
    private static readonly int[] BATTLE_GROUPS = { 8, 5 };

    private static System.Object mLock = new System.Object();
    private static CreateBattleSpaceManager mInstance = null;
    public static new CreateBattleSpaceManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CreateBattleSpaceManager();
                }
                return mInstance;
            }
        }
    }

    protected override void OnCreateGameScene()
    {
        AddSections(BATTLE_GROUPS);
    }
}
