/// <summary>
/// What DLTipPanel shows: the tip's kind, its text and what its sure button calls.
/// </summary>
public class TipData
{
    public EnumDataDef.TipType pType { get; private set; }
    public string pContent { get; private set; }
    public UIButton.VoidDelegate pCallBack { get; private set; }

    public TipData(EnumDataDef.TipType type, string content, UIButton.VoidDelegate callBack = null)
    {
        pType = type;
        pContent = content;
        pCallBack = callBack;
    }
}
