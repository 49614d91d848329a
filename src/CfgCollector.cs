/// <summary>
/// Base of a config reader: LoadCfg and ClearCfg run the reader's InternalLoadCfg and
/// InternalClearCfg.
/// </summary>
public abstract class CfgCollector
{
    public void LoadCfg()
    {
        InternalLoadCfg();
    }

    public void ClearCfg()
    {
        InternalClearCfg();
    }

    protected virtual void InternalLoadCfg()
    {
    }

    protected virtual void InternalClearCfg()
    {
    }
}
