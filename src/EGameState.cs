/// <summary>
/// A game state's kind; GSGame, the first, is the normal run (GSMy leaves it as it is).
/// </summary>
public enum EGameState
{
    GSGame,
    GSEndless,
    GSMain,
    GSG2B,
    GSE2B,
    GSBattleSpace,
    GSB2G,
    GSB2E,
    GSLottery,
}
