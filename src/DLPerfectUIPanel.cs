 /*
  * A "perfect" popup: each PlayAnimation call picks one of four random sprites, sometimes plays a
  * sound, and restarts the alpha and scale tweens on the image.
  */
 using UnityEngine;
 using UnityEngine.UI;

public class DLPerfectUIPanel : UIBoxBase
{
     private UIImage Picture;
     private UITweenAlpha TweenAlpha;
     private UITweenScale TweenScale;
     public DLPerfectUIPanel()
    {
       
    }
  protected override void OnCreate()
	{
		base.OnCreate();
        Picture = this.GetElement<UIImage>("Image");
        TweenAlpha = transform.Find("Image").GetComponent<UITweenAlpha>();
        TweenScale = transform.Find("Image").GetComponent<UITweenScale>();
    }
	protected override void OnShow()
	{
		 base.OnShow();
     }
    public void PlayAnimation()
    {
        // The int overload of Random.Range excludes the upper bound, so num is 1 to 4 and selects
        // Perfect_1 to Perfect_4.
        int num = UnityEngine.Random.Range(1, 5);
        Picture.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/DLPerfectUI/Perfect_" + num));
        // Only sprite 3 plays the "haolihai" sound, at the main camera's transform.
        if(num == 3)
            AudioManager.Instance.PlayAudio("haolihai", CameraManager.Instance.pMainCamera.pCamera.transform, false, true, EnumDataDef.AudioType.Sound, 0f);
        Picture.ResetSize();
        // Each tween is reset before PlayForward, so a repeated call replays from the start.
        TweenAlpha.ResetToBeginning();
        TweenAlpha.PlayForward();
        TweenScale.ResetToBeginning();
        TweenScale.PlayForward();
    }
  protected override void OnHide()
  {
	 base.OnHide();
  }
}
