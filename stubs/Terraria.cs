// Stand-in for the game itself (Terraria): the world's flags that the plug-in reads and writes, its
// NPC slots and ids, and the calls that end an event. There is no game loop; the host drives it.
using System;
using System.Linq;
using TerrariaApi.Server;

namespace Terraria
{
    public class Main
    {
        public static bool slimeRain, bloodMoon, snowMoon, pumpkinMoon, eclipse;
        public static int invasionType, invasionWave, invasionSize;
        public static NPC[] npc = Enumerable.Range(0, 200).Select(i => new NPC { whoAmI = i }).ToArray();

        public static void StopSlimeRain(bool announce) => slimeRain = false;
    }

    public class NPC
    {
        public static int MoonLordCountdown;
        public static bool LunarApocalypseIsUp, TowerActiveNebula, TowerActiveSolar, TowerActiveStardust, TowerActiveVortex;

        public int type, netID, whoAmI;
        public bool active;

        /// <summary>Named after the id it was spawned as, which stays when type is cleared.</summary>
        public string FullName =>
            typeof(ID.NPCID).GetFields().FirstOrDefault(f => (int)f.GetRawConstantValue()! == netID)?.Name ?? $"NPC {netID}";

        /// <summary>Puts an NPC of the given type into a free slot and fires the spawn hook; returns the slot.</summary>
        public static int NewNPC(int type)
        {
            NPC spawned = Main.npc.First(n => !n.active);
            spawned.type = spawned.netID = type;
            spawned.active = true;
            ServerApi.Hooks.NpcSpawn.Invoke(new NpcSpawnEventArgs { NpcId = spawned.whoAmI });
            return spawned.whoAmI;
        }
    }
}

namespace Terraria.ID
{
    /// <summary>The game's NPC ids for the bosses and boss parts that the plug-in gates.</summary>
    public static class NPCID
    {
        public const int EyeofCthulhu = 4, EaterofWorldsHead = 13, EaterofWorldsBody = 14, EaterofWorldsTail = 15,
            SkeletronHead = 35, SkeletronHand = 36, KingSlime = 50, WallofFlesh = 113, WallofFleshEye = 114,
            Retinazer = 125, Spazmatism = 126, SkeletronPrime = 127, PrimeCannon = 128, PrimeSaw = 129,
            PrimeVice = 130, PrimeLaser = 131, TheDestroyer = 134, TheDestroyerBody = 135, TheDestroyerTail = 136,
            QueenBee = 222, Golem = 245, GolemHead = 246, GolemFistLeft = 247, GolemFistRight = 248,
            Plantera = 262, PlanterasTentacle = 264, BrainofCthulhu = 266, DukeFishron = 370,
            MoonLordHead = 396, MoonLordHand = 397, MoonLordCore = 398, CultistBoss = 439, HallowBoss = 636,
            QueenSlimeBoss = 657, Deerclops = 668;
    }
}

namespace Terraria.GameContent.Events
{
    /// <summary>The Old One's Army event.</summary>
    public static class DD2Event
    {
        public static bool Ongoing;

        public static void StopInvasion(bool win) => Ongoing = false;
    }
}
