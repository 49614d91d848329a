/*
 * UI panel that stores its InfoTxt element statically on create so static SetInfo can set the
 * text. OnCreate must run first.
 */
using UnityEngine;
using UnityEngine.UI;



public class MyInfoPanel : UIBoxBase
{
    

    static UIText InfoTxt;

    protected override void OnCreate()
    {
        base.OnCreate();

        InfoTxt = GetElement<UIText>("InfoTxt");


       
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    public static void SetInfo(string info)
    {
        InfoTxt.SetText(info);
    }
}
