using UnityEngine;

/// <summary>
/// A tip box: the TipData's text, and a sure button that closes it and calls the tip's callback.
/// </summary>
public class DLTipPanel : UIBoxBase
{
    private TipData mTipData;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("SureBtn").OnBindEventClick(OnSure);
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        base.SetStateData(data, box);
        mTipData = data as TipData;
        GetElement<UIText>("Content").SetText(mTipData.pContent);
    }

    private void OnSure(GameObject go)
    {
        Hide();
        if (mTipData.pCallBack != null)
        {
            mTipData.pCallBack(go);
        }
    }
}
