/*
 * Runs the battle stage for either game mode. Activation places the camera and role, copies HP
 * into the temp fields, builds the battle scene and plays a role video, and the video's end
 * callback sets the role's speed, the camera and the panel. Each frame measures the role's
 * distance to the scene's end point and passes updates on to CreateBattleSpaceManager. Once the
 * role is 4 units past that point it wins once and switches to GSB2G or GSB2E by mode, and
 * unloading releases the role, environment, scene and screen effects.
 */
using UnityEngine;

public class GSBattle: GameState {
	/// <summary>
	/// Set once the win branch in CalDistance runs, so Win, the state switch and the goal count
	/// happen a single time even though CalDistance keeps running every frame.
	/// </summary>
	public bool IsWin = false;

	public GSBattle():base(){
		mGameState = EGameState.GSBattleSpace;
	}
	
	public GSBattle(EGameMode mode):base(){
		mGameMode = mode;
		mGameState = EGameState.GSBattleSpace;
	}
	
	public override void SwitchGS()
	{
		base.SwitchGS ();
	}

    /// <summary>
    /// 进入BattleSpace场景后重置角色和镜头，记录HP相关数据
    /// </summary>
	protected override void OnActivity()
	{
		base.OnActivity();
        Vector3 cameraPos = new Vector3(0, -2.3f, 15.4f);
        Camera.main.transform.position = cameraPos;

        Camera.main.transform.forward = RoleService.Instance.GetRunningRole().transform.forward;

        RoleService.Instance.GetRunningRole().SetPos(Vector3.zero);
        GameData.Instance.TempCurHp = GameData.Instance.CurHp;
        GameData.Instance.TempMaxHp = GameData.Instance.MaxHp;
        CreateBattleSpaceManager.Instance.CreateGameScene();
        // CreateBattleSpace runs as the video callback, so the run speed, the camera follow and
        // the panel are set after playback rather than here.
        MonoSingleton<VideoTool>.Instance.PlayVideo(DataCenter.Instance.RoleDataHandle.curRoleID + ".mp4", CreateBattleSpace);
        Logger.Log(DataCenter.Instance.RoleDataHandle.curRoleID + ".mp4");
	}
    void CreateBattleSpace()
    {
        RoleService.Instance.GetRunningRole().pCurSpeed = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].RunRate;
        // Subtracting (0, -2.3, 15.4) puts the camera 2.3 above the role and 15.4 behind it in z,
        // so a role at (0, 0, 50) gives a camera at (0, 2.3, 34.6).
        Vector3 cameraPos = RoleService.Instance.GetRunningRole().GetPos() - new Vector3(0, -2.3f, 15.4f);
        Camera.main.transform.position = cameraPos;
        Camera.main.transform.forward = RoleService.Instance.GetRunningRole().transform.forward;
        BattleSpacePanel panel = CreateAndGetUIPage<BattleSpacePanel>(null);
        if (null != panel)
        {
            panel.Show();
        }

        if (DataCenter.Instance.PlayerData.GuideGroup[1] == 0)
        {
            SingletonNoMono<MessageCenter>.Instance.Run<object>(BindingDataBase.ClassType.GuideCheck.ToString(), (int)EGuide.EPutting);
        }
    }

    /// <summary>
    /// 退出BattleSpace场景前千万记得将角色和摄像头都放回之前的状态
    /// </summary>
	protected override void OnDeactivity()
	{
		base.OnDeactivity();
        BattleSpacePanel panel = CreateAndGetUIPage<BattleSpacePanel>(null);
        if (null != panel)
        {
            panel.Hide();
        }
	}
	
	protected override void OnGameStateUpdate(float deltaTime)
	{
		base.OnGameStateUpdate (deltaTime);
		
		CalDistance(RoleService.Instance.GetRunningRole().GetPos().z);
        
        CreateBattleSpaceManager.Instance.Update(deltaTime);
	}
	
	protected override void OnGameStateLateUpdate(float deltaTime)
	{
        base.OnGameStateLateUpdate(deltaTime);
		CreateBattleSpaceManager.Instance.LateUpdate(deltaTime);
	}
    /// <summary>
    /// 计算距离
    /// </summary>
    /// <param name="rolePosZ"></param>
	public void CalDistance(float rolePosZ){
		GameData.Instance.BattleDistance = CreateBattleSpaceManager.Instance.pEndPoint.z - rolePosZ;
		// 校正距离
		if (Misc.Abs(GameData.Instance.BattleDistance - GameData.Instance.LastDistance) > 0.9)
		{
			GameData.Instance.LastDistance = GameData.Instance.BattleDistance;
		}

		// 结束距离
		GameData.Instance.BattleEndDistance = GameData.Instance.BattleDistance + 4;
		
		if(GameData.Instance.BattleEndDistance <= 0 && !IsWin)
		{
            RoleService.Instance.GetRunningRole().Win();

			// A mode other than NormalGame or EndlessGame switches no state but still sets IsWin.
			switch (mGameMode)
			{
			case EGameMode.NormalGame:
					GameStateManager.Instance.SwitchGS(new GSB2G());
				break;
			case EGameMode.EndlessGame:
					GameStateManager.Instance.SwitchGS(new GSB2E());
				break;
			}
            IsWin = true;
            GameData.Instance.ReachGoal((int)TaskDataConst.TargetType.TARGET_AKEYTASK_COUNT_2);
		}
	}
	
	protected override void OnGameStateGoingUnload()
	{
		base.OnGameStateGoingUnload ();
		ClearRes ();
	}
	
	public void ClearRes(){
		RoleService.Instance.ClearRole();
		EnvironmentManager.Instance.ReleaseEnvironment ();
		CreateBattleSpaceManager.Instance.ExitGameScene();
		ScreenEffectManager.Instance.ReleaseScreenEffect ();
	}
}
