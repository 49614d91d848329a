using System;
using System.Collections.Generic;

/// <summary>
/// What the reward popup (DLGetPropPanel) lists: item id to amount, its title art, and who hears of
/// the confirm click (mListener) and of the popup closing (action).
/// </summary>
public class GetPropContextInfo
{
    public interface IListener
    {
        void onFinish();
    }

    public Dictionary<int, int> dictionary;
    public string Path;
    public string ImgName;
    public IListener mListener;
    public Action<bool> action;

    public GetPropContextInfo(Dictionary<int, int> dictionary, string path, string imgName, IListener listener, Action<bool> action)
    {
        this.dictionary = dictionary;
        Path = path;
        ImgName = imgName;
        mListener = listener;
        this.action = action;
    }
}
