namespace PluginTemplate
{
    /// <summary>
    /// Every gated boss, world event and invasion, in the order /state lists them. The gate file is
    /// keyed on these names. UnusedOrError stands for "no engagement" and is never gated.
    /// </summary>
    public enum Engagements
    {
        UnusedOrError,
        BloodMoon,
        SlimeRain,
        KingSlime,
        EyeOfCthulhu,
        GoblinArmy,
        EaterOfWorlds,
        BrainOfCthulhu,
        OldOnesArmy,
        QueenBee,
        Deerclops,
        Skeletron,
        WallOfFlesh,
        FrostLegion,
        PirateInvasion,
        QueenSlime,
        Destroyer,
        Twins,
        SkeletronPrime,
        SolarEclipse,
        Plantera,
        PumpkinMoon,
        FrostMoon,
        DukeFishron,
        EmpressOfLight,
        Golem,
        MartianMadness,
        LunaticCultist,
        LunarPillars,
        MoonLord,
    }
}
