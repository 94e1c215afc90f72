/*
 * Maps an NPC type to the engagement it belongs to, so the spawn hook can find a gate. Multi-part
 * bosses list every segment, hand or part, so whichever piece spawns is caught by the same gate. A
 * few negative numbers map to invasions and events. Anything unmatched returns UnusedOrError,
 * which callers treat as ungated.
 */
using Terraria.ID;

namespace PluginTemplate
{
    /// <summary>
    /// Public and stateless, so any hook can call it without setup.
    /// </summary>
    public static class EngagementsFunctions
    {
        /// <summary>
        /// Worked example: NPCID.EaterofWorldsBody and NPCID.EaterofWorldsTail both yield
        /// Engagements.EaterOfWorlds, so the gate lookup is the same whichever segment arrives
        /// first.
        /// </summary>
        public static Engagements FromID(int id)
        {
            // No value appears in two arms, so the order of the arms does not change the result.
            // Any ID not listed, including every ordinary enemy, falls to the discard arm and
            // yields UnusedOrError.
            return id switch
            {
                NPCID.KingSlime => // Boss
                Engagements.KingSlime,
                NPCID.EyeofCthulhu => // Boss
                Engagements.EyeOfCthulhu,
                NPCID.EaterofWorldsHead or NPCID.EaterofWorldsBody or NPCID.EaterofWorldsTail => // Boss
                Engagements.EaterOfWorlds,
                NPCID.BrainofCthulhu => // Boss
                Engagements.BrainOfCthulhu,
                NPCID.QueenBee => // Boss
                Engagements.QueenBee,
                NPCID.SkeletronHead or NPCID.SkeletronHand => // Boss
                Engagements.Skeletron,
                NPCID.WallofFlesh or NPCID.WallofFleshEye => // Boss
                Engagements.WallOfFlesh,
                NPCID.TheDestroyer or NPCID.TheDestroyerBody or NPCID.TheDestroyerTail =>// Boss
                Engagements.Destroyer,
                NPCID.Retinazer or NPCID.Spazmatism => // Boss
                Engagements.Twins,
                NPCID.SkeletronPrime or NPCID.PrimeCannon or NPCID.PrimeLaser or NPCID.PrimeSaw or NPCID.PrimeVice => // Boss
                Engagements.SkeletronPrime,
                NPCID.Plantera or NPCID.PlanterasTentacle => // Boss
                Engagements.Plantera,
                NPCID.Golem or NPCID.GolemHead or NPCID.GolemFistLeft or NPCID.GolemFistRight => // Boss
                Engagements.Golem,
                NPCID.DukeFishron => // Boss
                Engagements.DukeFishron,
                NPCID.Deerclops => // Boss
                Engagements.Deerclops,
                NPCID.QueenSlimeBoss => // Boss
                Engagements.QueenSlime,
                NPCID.HallowBoss => // Boss
                Engagements.EmpressOfLight,
                NPCID.CultistBoss => // Boss
                Engagements.LunaticCultist,
                NPCID.MoonLordCore or NPCID.MoonLordHand or NPCID.MoonLordHead => // Boss
                Engagements.MoonLord,
                -10 => // Event
                Engagements.BloodMoon,
                -1 => // Invasion
                Engagements.GoblinArmy,
                -2 => // Invasion
                Engagements.FrostLegion,
                -3 => // Invasion
                Engagements.PirateInvasion,
                -4 => // Event
                Engagements.PumpkinMoon,
                -5 => // Event
                Engagements.FrostMoon,
                -6 => // Event
                Engagements.SolarEclipse,
                -7 => // Event
                Engagements.MartianMadness,
                _ => Engagements.UnusedOrError,
            };
        }
    }

}
