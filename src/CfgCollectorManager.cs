/// <summary>
/// Holds the config readers; each one is created and loaded when the manager is first used.
/// </summary>
public class CfgCollectorManager
{
    /// <summary>
    /// Guards the lazy creation in Instance, so that concurrent first calls build and load only one
    /// manager.
    /// </summary>
    private static System.Object mLock = new System.Object();
    private static CfgCollectorManager mInstance = null;

    public static CfgCollectorManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CfgCollectorManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Each reader is set once in the constructor and has a private setter, so callers only ever
    /// get readers that are already loaded.
    /// </summary>
    public BossLogicAttackCfgReader pBossLogicAttackCfgReader { get; private set; }
    public BossLogicDeadCfgReader pBossLogicDeadCfgReader { get; private set; }
    public BossLogicEnterCfgReader pBossLogicEnterCfgReader { get; private set; }
    public BossLogicStandCfgReader pBossLogicStandCfgReader { get; private set; }
    public EnvironmentBackgroundCfgReader pEnvironmentBackgroundCfgReader { get; private set; }
    public MaterialCfgReader pMaterialCfgReader { get; private set; }

    /// <summary>
    /// Runs on the first read of Instance and loads the six readers in this order. If a reader
    /// throws, mInstance stays null, so the next Instance call tries again.
    /// </summary>
    public CfgCollectorManager()
    {
        pBossLogicAttackCfgReader = Load(new BossLogicAttackCfgReader());
        pBossLogicDeadCfgReader = Load(new BossLogicDeadCfgReader());
        pBossLogicEnterCfgReader = Load(new BossLogicEnterCfgReader());
        pBossLogicStandCfgReader = Load(new BossLogicStandCfgReader());
        pEnvironmentBackgroundCfgReader = Load(new EnvironmentBackgroundCfgReader());
        pMaterialCfgReader = Load(new MaterialCfgReader());
    }

    /// <summary>
    /// Runs LoadCfg and returns the same reader, so each property gets a loaded instance in one
    /// expression.
    /// </summary>
    private static T Load<T>(T reader) where T : CfgCollector
    {
        reader.LoadCfg();
        return reader;
    }
}
