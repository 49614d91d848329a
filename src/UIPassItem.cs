/*
 * Draws one level button: the caller sets passId and state, then calls SetPassUI to fill in the
 * number, stars and lock. A click plays a sound, then passes the clicked object to OnPassItemClick
 * if a handler is attached.
 */
using UnityEngine;

public class UIPassItem : UIButton
{
    private UnityEngine.UI.Text PassNum;
    private Transform StarBg;
    private GameObject Star1;
    private GameObject Star2;
    private GameObject Star3;
    private GameObject LockImg;
    private GameObject BGEffect;
    public Transform BGEffect_tf;
    public int passId { get; set; }
    public int state { get; set; }
    public delegate void PassDelegate(GameObject go);
    public PassDelegate OnPassItemClick;

    protected override void OnCreate()
    {
        base.OnCreate();
        PassNum = this.transform.Find("PassNum").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
        StarBg = this.transform.Find("StarBg");
        Star1 = this.transform.Find("Star1").gameObject;
        Star2 = this.transform.Find("Star2").gameObject;
        Star3 = this.transform.Find("Star3").gameObject;
        LockImg = this.transform.Find("LockImg").gameObject;
        BGEffect = this.transform.Find("Bg/BgEffect").gameObject;
        BGEffect_tf = BGEffect.transform;
        OnBindEventClick(OnPassClick);
    }

    private void OnPassClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button2", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
        if (OnPassItemClick != null)
        {
            OnPassItemClick(go);
        }
    }
    public void SetPassUI()
    {
        PassNum.text = passId.ToString();
        // state works as a star count: -1 or less means locked with no star background, and 0
        // shows only the background; for example, state 2 turns on Star1 and Star2 but not Star3.
        StarBg.gameObject.SetActive(state > -1);
        Star1.SetActive(state > 0);
        Star2.SetActive(state > 1);
        Star3.SetActive(state > 2);
        LockImg.gameObject.SetActive(state <= -1);
        // When BTOffice returns 1 the lock is hidden whatever the state, while the stars still
        // follow state.
        if (SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1)
        {
            LockImg.SetActive(false);
            return;
        }
    }
}
