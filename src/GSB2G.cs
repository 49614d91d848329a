/*
 * Normal-mode exit step from the battle: activation starts a coroutine that, after 1.4 seconds,
 * clears the role, exits the battle scene, releases the environment and pops to the previous game
 * state, with no screen effect.
 */
using UnityEngine;
using System.Collections;

public class GSB2G : GameState {
	public GSB2G(){
		mGameMode = EGameMode.NormalGame;
		mGameState = EGameState.GSB2G;
	}

	public override void SwitchGS()
	{
		base.SwitchGS ();
	}
	
	protected override void OnActivity()
	{
		base.OnActivity();
		GameInterface.Instance.DoCoroutine (new MonoCoroutine (this.SwitchBattle));
	}
	
	protected override void OnDeactivity()
	{
		base.OnDeactivity ();
	}
	
	IEnumerator SwitchBattle(ParamTable pt)
	{
		yield return new WaitForSeconds (1.4f);
        RoleService.Instance.ClearRole();
        CreateBattleSpaceManager.Instance.ExitGameScene();
        EnvironmentManager.Instance.ReleaseEnvironment();
        GameStateManager.Instance.PopSwitchGS();
		yield break;
	}
}
