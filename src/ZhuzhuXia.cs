/*
 * Defines a playable role that turns its head at random intervals while running and can enter a
 * timed dash. Execute drives both timers by calling Update with the frame's deltaTime. Dash starts
 * sound, animation, screen effect and particle effect, and DeDash undoes them when the timer
 * fires. HitBoxChecker damages obstacles that its trigger touches.
 */
using System;
using UnityEngine;

public class ZhuzhuXia : Role
{
	private Timer DashTimer;
	private EffectItem DashEffect;

	public ZhuzhuXia()
		: base()
	{

	}

	public override void Init(int roleId)
	{
		base.Init(roleId);

		// The integer overload excludes its maximum, so the first delay is 2 or 3 seconds.
		float timeBackHead = UnityEngine.Random.Range(2, 4);
		this.BackHeadTimer = Timer.CreateTimer(timeBackHead, TickBackHeadOver);
		// The timer is created stopped and only runs once StartTickBackHead is called.
		this.BackHeadTimer.Stop();

		if (this.mRenderShadow != null)
		{
			this.mRenderShadow.SetProjectorOrtSize(0.97f);
		}
	}

	public override void Execute(float deltaTime)
	{
		base.Execute(deltaTime);

		if (this.BackHeadTimer != null)
		{
			this.BackHeadTimer.Update(deltaTime);
		}

		if (this.DashTimer != null)
		{
			this.DashTimer.Update(deltaTime);
		}
	}

	public override void StartTickBackHead()
	{
		this.BackHeadTimer.Start();
	}

	private void TickBackHeadOver(ParamTable pd)
	{
		this.AnimController.BackHead();

		this.BackHeadTimer.Stop();

		// Reschedules with a new 1 to 4 second delay only while running, so head turns repeat
		// until the run ends.
		if (this.pCurAnimState == EnumDataDef.AnimState.Run)
		{
			float timeBackHead = UnityEngine.Random.Range(1f, 4f);
			this.BackHeadTimer.SetTotalTime(timeBackHead);
			this.BackHeadTimer.Reset();
			this.StartTickBackHead();
		}
	}

	public override void Dash(int itemId)
	{
		// No dash is started after a win or loss, or during the lottery state.
		if (GameData.Instance.IsLose || GameData.Instance.IsWin) {
			return;
		}
		if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery) {
			return;
		}

		AudioManager.Instance.PlayAudio("Continued3", base.transform, true, true);
		AudioManager.Instance.RemoveAudio("Continued");
		AudioManager.Instance.RemoveAudio("Continued2");

		GameData.Instance.DashTime = ConfigDataT<DLPropData>.dataMap[itemId].basisTime;

		// Every call makes a new timer, and Execute only updates the newest one.
		this.DashTimer = Timer.CreateTimer(GameData.Instance.DashTime, DashOver);
		this.DashTimer.Start();

		this.AnimStateAdd((int)EnumDataDef.AnimState.Dash);
		this.AnimController.Dash();
		ScreenEffectManager.Instance.CreateScreenEffect(10008);

		// The effect is created only when none exists, so repeated dashes do not stack it.
		if (null == this.DashEffect)
		{
            this.DashEffect = MonoSingleton<EffectManager>.Instance.PlayEffect(this.transform, "10027", true, true);
		}
	}

	private void DashOver(ParamTable pd)
	{
		this.AnimController.Dedash();

		this.DeDash();

		this.DashTimer.Stop();
		// DeDash, when called directly, resets the dash but leaves the timer running.
		this.DashTimer.Destroy();
	}

	public override void DeDash()
	{
		GameData.Instance.DashTime = 0;
		AudioManager.Instance.RemoveAudio("Continued3");

		this.AnimStateMin((int)EnumDataDef.AnimState.Dash);

		if (null != this.DashEffect)
		{
			MonoSingleton<EffectManager>.Instance.StopEffect(this.DashEffect);
			this.DashEffect = null;
		}
	}
}

public class HitBoxChecker : MonoBehaviour
{
	private ObstacleBase item;

	public void Init()
	{
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item") == true)
		{
			// Looks for ObstacleBase on the collider first, then on its parent, and deals 5 damage
			// to the first one found.
			item = col.transform.GetComponent<ObstacleBase>();
			if (item != null)
			{
				this.item.BeAttack(5);
			}
			else if (col.transform.parent != null)
			{
				item = col.transform.parent.GetComponent<ObstacleBase>();
				if (item != null)
				{
					this.item.BeAttack(5);
				}
			}
		}
	}

	void OnTriggerExit(Collider col) {
	}
}
