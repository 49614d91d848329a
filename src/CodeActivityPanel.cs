/*
 * A code-redemption panel where the player types a code and presses a confirm button. OnCreate
 * finds the buttons, result label and input field by child name and binds their click handlers.
 * The confirm handler copies the typed text into the label, then checks the stored codeResult: the
 * four failure states each show a confirm-style tip through TipDataShow and reset the result to
 * None. The close button hides the panel, and tapping the input area activates the input field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 客服兑换码
/// </summary>
public class CodeActivityPanel : UIBoxBase
{
	private UIButton AExchangeBtn;
	private UIText AExchangeTxt;
	private InputField AExchangeInputField;
	private CodeResult codeResult;

	private UIButton CloseBtn;
	private UIButton InputBtn;
	private Text AExchangeInputText;
	public CodeActivityPanel()
    {
       
    }
  protected override void OnCreate()
	{
		base.OnCreate();

		AExchangeBtn					= this.GetElement<UIButton>("SureBtn");
		AExchangeBtn.OnBindEventClick(ButtonExchangeClick);
		AExchangeTxt					= this.GetElement<UIText>("ExchangeTxt");
		AExchangeInputField			    = transform.Find("InputField").GetComponent<InputField>();
		AExchangeInputField.keyboardType = TouchScreenKeyboardType.Default;//设置键盘状状态
	
		CloseBtn = this.GetElement<UIButton>("CloseBtn");
		CloseBtn.OnBindEventClick(UIClose);
		// The "InputField" child is also bound as a button, so a tap on it runs OnInputBtn.
		InputBtn = this.GetElement<UIButton>("InputField");
		InputBtn.OnBindEventClick(OnInputBtn);

		// ButtonExchangeClick reads the text shown in this Text child, not InputField.text.
		AExchangeInputText = transform.Find("InputField/Text").GetComponent<Text>();
    }
  protected override void OnHide()
  {
	 base.OnHide();
  }

	protected override void OnShow()
	{
		base.OnShow();
	}

  private void Start()
    {

	}

	// Update is called once per frame
	void Update()
    {
		
	}

	private void UIClose(GameObject go)
	{
		this.Hide();
	}

	void OnInputBtn(GameObject go)
	{
		AExchangeInputField.gameObject.SetActive(true);
	}

	void ButtonExchangeClick(GameObject go)
	 {
		// Only a sender named "SureBtn" does anything here.
		if (go.name.Equals("SureBtn"))
		{
			try
			{
				AExchangeTxt.SetText(AExchangeInputText.text.ToString());
				// For example, when codeResult is CodeUsed (12), a tip is shown and the field goes
				// back to None, so the next click shows nothing.
				switch (codeResult)
				{
					case CodeResult.None:
						break;
					case CodeResult.WaitingResult:
						break;
					case CodeResult.AlreadyGotSamePrize:
						this.codeResult = CodeResult.None;
						TipDataShow("已经领取过该奖励!");
						break;
					case CodeResult.CodeUsed:
						this.codeResult = CodeResult.None;
						TipDataShow("兑奖码已使用过!");
						break;
					case CodeResult.InvalidCode:
						this.codeResult = CodeResult.None;
						TipDataShow("无效的兑奖码!");
						break;
					case CodeResult.InvalidGiftSN:
						this.codeResult = CodeResult.None;
						TipDataShow("无效的奖品编号!");
						break;
					case CodeResult.CanGetAward:
						break;
					default:
						break;
				}
			}
			catch
			{
				// Any exception while copying the text or handling the result shows this generic
				// tip.
				TipDataShow("验证码有误!");
			}
		}
	 }
	 void InputValueChange()
	 {
	 }
	 void InputEndEdit()
	 {
	 }
	void TipDataShow(string xString)
	{
		// The tip is a Confirm type with a null third argument, and each call creates and shows a
		// DLTipPanel through the current game state.
		TipData xTipData = new TipData(EnumDataDef.TipType.Confirm, xString, null);
		DLTipPanel xPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(xTipData, null);
		xPanel.Show();
	}

	/// <summary>
	/// The values fall into groups: 0–1 are idle or waiting states, 11–14 are failures, and 21–22
	/// are award states. ButtonExchangeClick handles only 11–14 with messages.
	/// </summary>
	enum CodeResult
	{
		None = 0,
		WaitingResult = 1,
		AlreadyGotSamePrize = 11,
		CodeUsed = 12,
		InvalidCode = 13,
		InvalidGiftSN = 14,
		CanGetAward = 21,
		AwardFetched = 22
	}

}
