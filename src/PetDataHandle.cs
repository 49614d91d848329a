/// <summary>
/// The pet data: the chosen pet, loaded from SystemConfig and saved back like the other handles.
/// </summary>
public class PetDataHandle
{
    public PetDataHandle()
    {
        LoadConfigData();
    }

    public int curPetId { get; set; }

    public void LoadConfigData()
    {
        curPetId = SystemConfig.Instance.curPetId;
    }

    public void SaveConfigData()
    {
        SystemConfig.Instance.curPetId = curPetId;
        SystemConfig.SaveConfig();
    }
}
