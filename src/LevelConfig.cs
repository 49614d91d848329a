/// <summary>
/// The level types: for each type (ID) the name of its environment.
/// </summary>
public class LevelConfig : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/LevelConfig/LevelConfig.csv";

    private static System.Object mLock = new System.Object();
    private static LevelConfig mInstance = null;

    public static LevelConfig Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new LevelConfig();
                }
                return mInstance;
            }
        }
    }

    private LevelConfig()
    {
        InitData(CONFIG_PATH);
    }

    /// <summary>
    /// The environment name of the level type, or null for an unknown type.
    /// </summary>
    public string GetTypeData(int type)
    {
        return GetProperty("Environment", type);
    }
}
