using UnityEngine;

/// <summary>
/// Holds the running role: made on demand from the current role's character view, taken from the
/// "CharaterPool" that Role.Exit returns it to, and run every frame on game time.
/// </summary>
public class RoleService : SystemBase
{
    private const string CHARACTER_PATH = "Prefabs/Characters/";

    private Role mRunningRole;

    private static System.Object mLock = new System.Object();
    private static RoleService mInstance = null;
    public static RoleService Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new RoleService();
                }

                return mInstance;
            }
        }
    }

    /// <summary>
    /// The role is stored before Init runs, because Init enters animation states that ask for the
    /// running role.
    /// </summary>
    public Role GetRunningRole()
    {
        if (mRunningRole == null)
        {
            int roleId = DataCenter.Instance.RoleDataHandle.curRoleID;
            Transform trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("CharaterPool", CHARACTER_PATH + roleId);
            mRunningRole = trans.GetComponent<Role>();
            mRunningRole.Init(roleId);
        }
        return mRunningRole;
    }

    /// <summary>
    /// Exit runs while the role is still the running one, since leaving its states reads it.
    /// </summary>
    public void ClearRole()
    {
        if (mRunningRole != null)
        {
            mRunningRole.Exit();
            mRunningRole = null;
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (mRunningRole != null)
        {
            mRunningRole.Execute(TimeManager.deltaTime);
        }
    }
}
