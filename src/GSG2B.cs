/*
 * Normal-mode entry step into the battle: activation starts screen effect 10004 and a coroutine
 * that, after 1.4 seconds, clears the role, hides the section road, releases the environment and
 * switches to GSBattle in NormalGame mode.
 */
using UnityEngine;
using System.Collections;

public class GSG2B : GameState {
	public GSG2B(){
		mGameMode = EGameMode.NormalGame;
		mGameState = EGameState.GSG2B;
	}

	public override void SwitchGS()
	{
		base.SwitchGS ();
	}
	
	protected override void OnActivity()
	{
		base.OnActivity();
		ScreenEffectManager.Instance.CreateScreenEffect (10004);
		GameInterface.Instance.DoCoroutine (new MonoCoroutine (this.SwitchBattle));
	}
	
	protected override void OnDeactivity()
	{
		base.OnDeactivity ();
	}
	
	IEnumerator SwitchBattle(ParamTable pt)
	{
		yield return new WaitForSeconds (1.4f);
		EnterBattleSpace();
		yield break;
	}

	void EnterBattleSpace()
	{
		/*
		 1. 释放掉当前场景所有资源
		 2. 进入BattleSpace，下一状态
		 */

		/*释放资源*/
		RoleService.Instance.ClearRole();
		// Normal mode hides the CreateSectionManager road, where GSE2B hides the endless one.
		CreateSectionManager.Instance.HideSectionRoad();
		EnvironmentManager.Instance.ReleaseEnvironment();

		/*切换到BattleSpace状态*/
		GameStateManager.Instance.SwitchGS(new GSBattle(mGameMode));
	}
}
