/// <summary>
/// The main menu: its page is shown while the state is current.
/// </summary>
public class GSMain : GameState
{
    public GSMain()
    {
        mGameState = EGameState.GSMain;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        CreateAndGetUIPage<MainPanel>().Show();
    }

    protected override void OnDeactivity()
    {
        base.OnDeactivity();
        GetUIPage<MainPanel>().Hide();
    }
}
