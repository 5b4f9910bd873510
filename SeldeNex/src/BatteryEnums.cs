namespace SeldeNex
{
    /// <summary>
    /// Battery type as the device stores it; None (0) means unset.
    /// </summary>
    public enum BattType
    {
        None,
        Unknown,
        Custom,
        LG_Resu_V1,
        _LG_V2,
        Pylon_US2000A,
        _Pylon_V2,
        Lead_Acid_Flooded,
        Lead_Acid_Sealed,
        SimpliPHi_2_6,
        SimpliPHi_3_4,
        Redflow_V1,
        AquionAspen48S2_2,
        AquionS20P,
        AquionS30
    }

    /// <summary>
    /// Battery maker; the app's screens use other names for some makers, which share the value.
    /// </summary>
    public enum BatteryManufacturer
    {
        None,
        Unknown,
        Custom,
        LG,
        Pylon,
        LeadAcid,
        SimpliPHi,
        Redflow,
        Aquion,
        CellularPower,
        RelionLi,
        Alpha,
        SonnenBatterie,
        Trojan,
        UltraHunte,
        LGes = LG,
        PylonTech = Pylon
    }

    /// <summary>
    /// Battery model; the app's screens use other names for some models, which share the value.
    /// </summary>
    public enum BatteryModel
    {
        None,
        Unknown,
        Custom,
        LG_RESU_3_3,
        LG_RESU_6_4Ex,
        LG_RESU_6_5,
        LG_RESU_10,
        LG_RESU_Plus,
        LG_M48063P3S,
        LG_M48126P3S,
        Pylon_US2000A,
        Pylon_US2000B,
        Pylon_US2000BPlus,
        Pylon_US3000A,
        Pylon_US3000B,
        LeadAcid_Flooded,
        LeadAcid_Sealed,
        SimpliPHi_2_6,
        SimpliPHi_3_4,
        Redflow_V1,
        Aquion_Aspen_48S_2_2,
        Aquion_S20P,
        Aquion_S30,
        HxA,
        HxB,
        E48,
        UnderSpec,
        RESU3_3 = LG_RESU_3_3,
        RESU6_4 = LG_RESU_6_4Ex,
        RESU6_5 = LG_RESU_6_5,
        RESU10 = LG_RESU_10,
        RESUPlus = LG_RESU_Plus,
        M48063P3S = LG_M48063P3S,
        M48126P3S = LG_M48126P3S
    }

    /// <summary>
    /// Battery fan mode; Auto (0) is the default.
    /// </summary>
    public enum FanMode
    {
        Auto,
        On,
        Off
    }
}
