/*
 * Has no content of its own; it pauses game time while shown and resumes it on hide.
 */
using UnityEngine;

public class PaymentPanel : UIBoxBase
{
    protected override void OnShow()
    {
        base.OnShow();
        TimeManager.Instance.GamePause();
    }


    protected override void OnHide()
    {
        base.OnHide();
        TimeManager.Instance.GameResume();
    }


}
