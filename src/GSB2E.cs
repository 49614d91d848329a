/*
 * Endless-mode exit step from the battle: activation starts screen effect 10004 and a coroutine
 * that, after 1.4 seconds, clears the role, exits the battle scene, releases the environment and
 * pops to the previous game state.
 */
using UnityEngine;
using System.Collections;

public class GSB2E : GameState {
	public GSB2E(){
		mGameMode = EGameMode.EndlessGame;
		mGameState = EGameState.GSB2E;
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
        yield return new WaitForSeconds(1.4f);
        RoleService.Instance.ClearRole();
        CreateBattleSpaceManager.Instance.ExitGameScene();
        EnvironmentManager.Instance.ReleaseEnvironment();
        GameStateManager.Instance.PopSwitchGS();
		yield break;
	}
}
