/// <summary>
/// Holds the player's data handles, each made from SystemConfig. Setting a handle saves it and
/// tells the watchers of its BindingDataBase.ClassType.
/// </summary>
public class DataCenter : BindingDataBase
{
    /// <summary>
    /// A single lock guards creation and every later read of Instance, so the first use builds
    /// exactly one DataCenter even when several threads ask at once.
    /// </summary>
    private static System.Object mLock = new System.Object();
    private static DataCenter mInstance = null;

    public static DataCenter Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new DataCenter();
                }
                return mInstance;
            }
        }
    }

    private PlayerData mPlayerData;
    private PassDataHandle mPassData;
    private RoleDataHandle mRoleDataHandle;
    private PetDataHandle mPetDataHandle;

    /// <summary>
    /// Public, so a DataCenter made with new is separate from the one Instance returns. Every
    /// handle exists from construction, so the getters need no lazy creation.
    /// </summary>
    public DataCenter()
    {
        mPlayerData = new PlayerData();
        mPassData = new PassDataHandle();
        mRoleDataHandle = new RoleDataHandle();
        mPetDataHandle = new PetDataHandle();
    }

    public PlayerData PlayerData
    {
        get { return mPlayerData; }
        // The field is replaced before saving and notifying, so a watcher that reads
        // DataCenter.Instance.PlayerData inside UpdateProperty already sees the new handle.
        set
        {
            mPlayerData = value;
            mPlayerData.SaveConfigData();
            UpdateProperty(ClassType.PlayeData, value);
        }
    }

    public PassDataHandle PassData
    {
        get { return mPassData; }
        // Same order as PlayerData: store, save, then notify under this handle's own ClassType.
        set
        {
            mPassData = value;
            mPassData.SaveConfigData();
            UpdateProperty(ClassType.PassData, value);
        }
    }

    public RoleDataHandle RoleDataHandle
    {
        get { return mRoleDataHandle; }
        set
        {
            mRoleDataHandle = value;
            mRoleDataHandle.SaveConfigData();
            UpdateProperty(ClassType.RoleDataHandle, value);
        }
    }

    public PetDataHandle PetDataHandle
    {
        get { return mPetDataHandle; }
        set
        {
            mPetDataHandle = value;
            mPetDataHandle.SaveConfigData();
            UpdateProperty(ClassType.PetDataHandle, value);
        }
    }
}
