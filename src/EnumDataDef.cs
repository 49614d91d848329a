namespace EnumDataDef
{
    /// <summary>
    /// The role's animation state; a value is also the role's state bit (Dash is bit 5).
    /// </summary>
    public enum AnimState
    {
        Normal,
        Run,
        Jump,
        Down,
        Attacking,
        Dash,
        SpringUp,
    }

    public enum AudioType
    {
        Sound,
    }

    public enum DeadType
    {
        HpLessDead,
        OutOfRoadDead,
        FrontColliderDead,
    }

    public enum EndlessTaskType
    {
        Distance,
        Score,
        GoldenStar,
        SilverStar,
        CopperStar,
        MagnetCnt,
    }

    public enum GiftState
    {
        Nagative,
        FirstPassPropGift,
        SecondPassPropGift,
        ThirdPassPropGift,
        FourthPassPropGift,
        PassWinBronzeGift,
        PassWinSilverGift,
        PassWinGoldGift,
        PassWinUnFreeGift,
        MaxLevelUpGift,
        CharacterUIFirstOpenGfit,
        PetUIFirstOpenGift,
        CharaterFeiFei,
        CharaterChaorenqiang,
        CharacterXiaodaidai,
        EnterSecondPassGift,
    }

    public enum PacketClassification
    {
        通关奖励,
    }

    /// <summary>
    /// ShopPanel's tab at index i shows the page of value i + 1.
    /// </summary>
    public enum ShopPage
    {
        Physic = 1,
        Gold,
        Diamond,
        Gift,
    }

    public enum TipType
    {
        Confirm,
    }
}
