/*
 * Pause menu that stops game time when it opens and offers continue, restart and back-to-map
 * actions. All three buttons share ButtonClick, which picks the action from the clicked object's
 * name and then branches on the current game state or mode. Hiding the panel does not resume time
 * by itself. The restart and back paths that resume time call GameResume themselves, while the
 * continue path only hides the panel and starts the game panel's number flash.
 */
using UnityEngine;

public class PausePanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("InfoList/ContinueBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("InfoList/RestartBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("InfoList/BackMapBtn").OnBindEventClick(ButtonClick);

    }

    protected override void OnShow()
    {
        base.OnShow();
        TimeManager.Instance.GamePause();

    }

    protected override void OnHide()
    {
        base.OnHide();

    }

    /// <summary>
    /// Button names must match ContinueBtn, RestartBtn and BackMapBtn exactly; any other name does
    /// nothing beyond the base click handling.
    /// </summary>
    void ButtonClick(GameObject go)
    {
        base.OnButtonClick(go);
        if (go.name.Equals("ContinueBtn"))   // 继续游戏
        {
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
            {
                ContinueGame<DLGamePanel>();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
            {
                ContinueGame<BattleSpacePanel>();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
            {
                ContinueGame<DLGamePanel>();
            }

        }
        else if (go.name.Equals("RestartBtn"))  // 重新开始游戏
        {
            // The first test is on the game mode and the later ones on the game state, so a
            // NormalGame mode restarts whatever the state is.
            if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
            {
                RestartGame();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
            {
                RestartGame();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
            {
                // Time is resumed before the state change, so the new endless run does not begin
                // with the time that OnShow paused.
                Hide();
                TimeManager.Instance.GameResume();
                GameStateManager.Instance.ChangeGS<GSEndless>();
            }

        }
        else if (go.name.Equals("BackMapBtn"))    // 主页
        {
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
            {
                BackMapGame();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
            {
                BackMapGame();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
            {
                // In endless play the home button switches straight to the main state instead of
                // calling BackMapGame.
                Hide();
                TimeManager.Instance.GameResume();
                GameStateManager.Instance.ChangeGS<GSMain>();
            }
        }
    }

    /// <summary>
    /// Creates page T in the current game state if needed, then fetches it through UIManager and
    /// starts its number flash. Time is not resumed here.
    /// </summary>
    public void ContinueGame<T>() where T : UIBoxBase
    {
        Hide();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>();
        UIManager.Instance.GetUIPage<T>().StartNumFlash();
    }


    /// <summary>
    /// Starts the run again in the current mode.
    /// </summary>
    public void RestartGame()
    {
        Hide();
        TimeManager.Instance.GameResume();
        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            GameStateManager.Instance.ChangeGS<GSGame>();
        }
        else
        {
            GameStateManager.Instance.ChangeGS<GSEndless>();
        }
    }

    void OnGameInsideQuitConfirm(GameObject go)
    {
        EnergyManager.Instance.EnergyPackageShow();
    }

    /// <summary>
    /// 返回大厅游戏
    /// </summary>
    public void BackMapGame()
    {
        Hide();
        TimeManager.Instance.GameResume();
        GameStateManager.Instance.ChangeGS<GSMain>();
    }
}
