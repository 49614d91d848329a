/// <summary>
/// A state's run kind; GSEndless sets EndlessGame, and states setting none read NormalGame.
/// </summary>
public enum EGameMode
{
    NormalGame,
    EndlessGame,
}
