using EnumDataDef;

/// <summary>
/// Keeps which gift the game is offering (giftState) and moves it along as the offer pages close.
/// </summary>
public class GiftManager : MonoSingleton<GiftManager>
{
    public GiftState giftState = GiftState.Nagative;

    public void ChangeGiftState(GiftState state)
    {
        giftState = state;
    }

    /// <summary>
    /// The gift is over: no gift is offered until the state is changed again.
    /// </summary>
    public void ExcuteGiftOverCallBack()
    {
        giftState = GiftState.Nagative;
    }

    /// <summary>
    /// Ends the character gift of the ordered role (2101, 3101 or 4101).
    /// </summary>
    public void RemoveRoleGift(int roleId)
    {
        GiftState roleGift = roleId == 2101 ? GiftState.CharaterFeiFei
            : roleId == 3101 ? GiftState.CharaterChaorenqiang : GiftState.CharacterXiaodaidai;
        if (giftState == roleGift)
        {
            giftState = GiftState.Nagative;
        }
    }

    /// <summary>
    /// The four second-gift steps: the pass's free prop gift is over and its second gift follows.
    /// GiftState has no state for a second gift, so no gift is offered meanwhile (Nagative).
    /// </summary>
    public void FirstPassPropSecondGift()
    {
        giftState = GiftState.Nagative;
    }

    public void SecondPassPropSecondGift()
    {
        giftState = GiftState.Nagative;
    }

    public void ThirdPassPropSecondGift()
    {
        giftState = GiftState.Nagative;
    }

    public void FourthPassPropSecondGift()
    {
        giftState = GiftState.Nagative;
    }
}
