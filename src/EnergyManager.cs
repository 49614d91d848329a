/// <summary>
/// The player's energy (kept prop 20006): its starting value, and the pages opened for it.
/// </summary>
public class EnergyManager
{
    private const int ENERGY_ID = 20006;
    private const int INIT_ENERGY = 20;

    private static System.Object mLock = new System.Object();
    private static EnergyManager mInstance = null;

    public static EnergyManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new EnergyManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// The energy a new player starts with.
    /// </summary>
    public int EneryInit()
    {
        return INIT_ENERGY;
    }

    /// <summary>
    /// Opens the shop on its energy page.
    /// </summary>
    public void EnergyPackageShow()
    {
        ShopPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Physic, null);
        if (null != panel)
        {
            panel.Show();
        }
    }

    /// <summary>
    /// Goes on to the pass info page while the player has energy, else opens the energy shop.
    /// </summary>
    public void EneryPassInfoAction()
    {
        if (DataCenter.Instance.PlayerData.DLPropDataInfo[ENERGY_ID] <= 0)
        {
            EnergyPackageShow();
            return;
        }
        PassInfoPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<PassInfoPanel>();
        if (null != panel)
        {
            panel.Show();
        }
    }
}
