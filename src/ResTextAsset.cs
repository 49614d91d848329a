using UnityEngine;

/// <summary>
/// A loaded text asset, until Destroy releases it.
/// </summary>
public class ResTextAsset : ResObject
{
    private TextAsset mText;
    public TextAsset pText
    {
        get
        {
            return mText;
        }
    }

    public ResTextAsset(TextAsset text)
    {
        mText = text;
    }

    public override void Destroy()
    {
        base.Destroy();
        mText = null;
    }
}
