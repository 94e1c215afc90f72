/*
 * Runs each feature of the plug-in end to end, one fresh Host per test. The Host resets the
 * world's flags and the gate file, then initializes the plug-in. Each test then types chat
 * commands with Run, fires a game update with Tick or spawns an NPC with Spawn. It checks the
 * lines written to players and the times saved in the gate file. Date and QuotedDate are the same
 * moment: Date builds the expected text, and QuotedDate is passed as a command argument.
 */
using Newtonsoft.Json.Linq;
using Terraria;
using Terraria.GameContent.Events;
using Terraria.ID;
using TShockAPI.Hooks;

namespace PluginTemplate.Tests;

/// <summary>One test for each thing the plug-in does, driving it as the host does.</summary>
public class FeatureTests
{
    /// <summary>
    /// Seconds are zero, so the minute-only QuotedDate parses back to exactly this value. The
    /// expected messages embed it through its culture-dependent ToString.
    /// </summary>
    private static readonly DateTime Date = new(2031, 2, 3, 4, 5, 0);
    /// <summary>
    /// The quotes keep date and time as one parameter, because HandleCommand's regex returns a
    /// double-quoted run as a single word.
    /// </summary>
    private const string QuotedDate = "\"2031-02-03 04:05\"";

    [Fact]
    public void Load_WithNoFile_LocksEveryGateWithNoDateAndWritesTheFile()
    {
        // With no argument the Host deletes the gate file first, so loading starts from nothing.
        using (var host = new Host())
        {
            var gates = JObject.Parse(File.ReadAllText(Host.GateFile)).Properties().ToList();
            // Skip(1) drops UnusedOrError. The written file must hold every other engagement in
            // enum order, so adding an enum member changes this expectation.
            Assert.Equal(Enum.GetNames<Engagements>().Skip(1), gates.Select(p => p.Name));
            // DateTime.MaxValue is how a lock with no date is saved.
            Assert.All(gates, p => Assert.Equal(DateTime.MaxValue, (DateTime)p.Value["UnlockTime"]!));
            Assert.Contains("[error]: [KingSlime] is not allowed", host.Run("/pgate check KingSlime"));
        }

        // A file naming only Golem with the earliest time opens Golem, while KingSlime, absent
        // from the file, stays locked.
        using var partial = new Host("""{ "Golem": { "UnlockTime": "0001-01-01T00:00:00" } }""");
        Assert.Contains("[success]: [Golem] is allowed", partial.Run("/pgate check Golem"));
        Assert.Contains("[error]: [KingSlime] is not allowed", partial.Run("/pgate check KingSlime"));
    }

    [Fact]
    public void State_ShowsEveryGateColouredWithIcons()
    {
        using var host = new Host();
        host.Run("/pgate unlock KingSlime");
        host.Run($"/pgate lock Golem {QuotedDate}");

        string state = host.Run("/serverstate");

        Assert.Contains("[info]: [i:367]World Progression State", state);
        // This is the start of the list in enum order, each entry ending in " | ". Locked entries
        // are red (ff0000) and KingSlime, unlocked above, is green (00ff00).
        Assert.Contains("[i:4271][c/ff0000:Blood Moon: Locked.] | [i:23][c/ff0000:Slime Rain: Locked.] | [i:2489][c/00ff00:King Slime: Unlocked.] | ", state);
        Assert.Contains($"[i:1371][c/ff0000:Golem: Locked (Unlock Date: {Date}).] | ", state);
        // /serverstate, /state and /pstate reach one command, since /pstate with a bad argument
        // answers with the /state usage.
        Assert.Contains("[info]: Progression is gated on our Survival Server", host.Run("/state why"));
        Assert.Contains("[error]: Usage: /state [why].", host.Run("/pstate x"));
    }

    [Fact]
    public void List_NamesTheEngagements()
    {
        using var host = new Host();

        string list = host.Run("/pgate list");

        // The list is the enum's names after UnusedOrError, joined by ", ".
        Assert.Contains($"[info]: Engagements: {string.Join(", ", Enum.GetNames<Engagements>().Skip(1))}", list);
        Assert.DoesNotContain(nameof(Engagements.UnusedOrError), list);
    }

    [Fact]
    public void Lock_WithNoDate_ForTheSession_OrUntilADate()
    {
        using var host = new Host();
        host.Run("/pgate unlock KingSlime");

        // The name matches regardless of case, and lock with no third argument saves MaxValue.
        Assert.Contains("[success]: [KingSlime] is now locked (Unlock time set to", host.Run("/pgate lock kingslime"));
        Assert.Equal(DateTime.MaxValue, Host.SavedUnlockTime(Engagements.KingSlime));

        host.Run("/pgate unlock KingSlime");
        // With override the lock is held only for the session, while the saved time becomes
        // MinValue. The gate therefore opens once overrides are dropped.
        Assert.Contains("[success]: [KingSlime] is now locked for the remainder of the session.", host.Run("/pgate lock KingSlime override"));
        Assert.Equal(DateTime.MinValue, Host.SavedUnlockTime(Engagements.KingSlime));

        Assert.Contains($"[success]: [Golem] is now locked until {Date}.", host.Run($"/pgate lock Golem {QuotedDate}"));
        Assert.Equal(Date, Host.SavedUnlockTime(Engagements.Golem));
    }

    [Fact]
    public void Unlock_WithNoDate_ForTheSession_OrAtADate()
    {
        using var host = new Host();

        // Unlock with no date saves MinValue.
        Assert.Contains("[success]: [KingSlime] is now unlocked (Unlock time set to", host.Run("/pgate unlock KINGSLIME"));
        Assert.Equal(DateTime.MinValue, Host.SavedUnlockTime(Engagements.KingSlime));

        // "true" acts as "override": the gate is open for the session while MaxValue is saved.
        Assert.Contains("[success]: [Golem] is now unlocked for the remainder of the session.", host.Run("/pgate unlock Golem true"));
        Assert.Equal(DateTime.MaxValue, Host.SavedUnlockTime(Engagements.Golem));

        Assert.Contains($"[success]: [Plantera] will be unlocked at {Date}.", host.Run($"/pgate unlock Plantera {QuotedDate}"));
        Assert.Equal(Date, Host.SavedUnlockTime(Engagements.Plantera));
    }

    [Fact]
    public void Check_OneOrAll()
    {
        using var host = new Host();
        host.Run("/pgate unlock KingSlime override");

        // The override shows as True, and the unlock time is MaxValue because the override form
        // saved it.
        Assert.Contains($"[success]: [KingSlime] is allowed (Unlock Time: {DateTime.MaxValue}) [Override : True].", host.Run("/pgate check KingSlime"));
        // N/A means the gate has no override.
        Assert.Contains($"[error]: [Golem] is not allowed (Unlock Time: {DateTime.MaxValue}) [Override : N/A].", host.Run("/pgate check Golem"));

        string[] all = host.Run("/pgate check all").Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // One line per engagement: 30 enum members minus UnusedOrError gives 29.
        Assert.Equal(29, all.Length);
        Assert.Single(all, line => line.Contains("[success]: [KingSlime] is allowed"));
    }

    [Fact]
    public void ResetOverride_ReturnsToTheUnlockTime()
    {
        using var host = new Host();
        host.Run("/pgate unlock KingSlime override");

        // "ro" is the short name of resetoverride. Without the override the saved MaxValue rules
        // again, so KingSlime is closed.
        Assert.Contains("[success]: [KingSlime] override has been reset.", host.Run("/pgate ro KingSlime"));
        Assert.Contains("[KingSlime] is not allowed", host.Run("/pgate check KingSlime"));
        host.Run("/pgate lock KingSlime override");
        host.Run("/pgate resetoverride KingSlime");
        // Resetting clears a lock override too, leaving none.
        Assert.Contains("[Override : N/A]", host.Run("/pgate check KingSlime"));
    }

    [Fact]
    public void BossSpawn_RemovesAGatedBossOrAnyOfItsParts()
    {
        using var host = new Host();

        // A gated boss is deactivated and its type zeroed. Everyone gets an NpcUpdate packet for
        // its slot and a message naming the engagement.
        var (boss, told) = host.Spawn(NPCID.KingSlime);
        Assert.False(boss.active);
        Assert.Equal(0, boss.type);
        Assert.Contains($"to All [packet]: NpcUpdate {boss.whoAmI}", told);
        Assert.Contains("to All [plain]: KingSlime is currently disabled.", told);
        // A boss part is gated with its boss: TheDestroyerBody falls under Destroyer.
        Assert.False(host.Spawn(NPCID.TheDestroyerBody).npc.active);

        host.Run("/pgate unlock KingSlime");
        Assert.True(host.Spawn(NPCID.KingSlime).npc.active);
        // Type 22 has no gate, so the spawn stays active and nothing at all is written.
        var (ordinary, quiet) = host.Spawn(22);
        Assert.True(ordinary.active);
        Assert.Equal("", quiet);
    }

    [Fact]
    public void WorldEvents_ShutGatesStopEveryEventWithOneWorldSync()
    {
        using var host = new Host();
        // Every event is switched on at once, so a single update has to stop all of them.
        Main.slimeRain = Main.bloodMoon = Main.snowMoon = Main.pumpkinMoon = Main.eclipse = DD2Event.Ongoing = true;
        NPC.LunarApocalypseIsUp = NPC.TowerActiveNebula = NPC.TowerActiveSolar = NPC.TowerActiveStardust = NPC.TowerActiveVortex = true;
        NPC.MoonLordCountdown = 3600;
        Main.invasionType = 1;
        Main.invasionSize = 80;

        string told = host.Tick();

        Assert.False(Main.slimeRain || Main.bloodMoon || Main.snowMoon || Main.pumpkinMoon || Main.eclipse || DD2Event.Ongoing);
        Assert.False(NPC.LunarApocalypseIsUp || NPC.TowerActiveNebula || NPC.TowerActiveSolar || NPC.TowerActiveStardust || NPC.TowerActiveVortex);
        // The Moon Lord countdown, invasion type and invasion size are all cleared.
        Assert.Equal((0, 0, 0), (NPC.MoonLordCountdown, Main.invasionType, Main.invasionSize));
        foreach (string name in new[] { "SlimeRain", "BloodMoon", "FrostMoon", "PumpkinMoon", "SolarEclipse", "MoonLord", "OldOnesArmy", "GoblinArmy" })
        {
            Assert.Contains($"to All [plain]: Event '{name}' is currently disabled.", told);
        }
        Assert.Contains("to All [packet]: MoonLordCountdown", told);
        // However many events stop, the update sends exactly one WorldInfo packet.
        Assert.Single(told.Split('\n'), line => line.StartsWith("to All [packet]: WorldInfo"));

        // Entry type-1 is the gate for invasion type. For example, type 5 expects FrostMoon at
        // index 4, and types 4 and 7 both map to MartianMadness.
        var invasions = new[] { "GoblinArmy", "FrostLegion", "PirateInvasion", "MartianMadness", "FrostMoon", "SolarEclipse", "MartianMadness" };
        for (int type = 1; type <= 7; type++)
        {
            Main.invasionType = type;
            Assert.Contains($"Event '{invasions[type - 1]}' is currently disabled.", host.Tick());
            Assert.Equal(0, Main.invasionType);
        }

        // Once the gate is open the flag survives the update and nobody is told anything.
        host.Run("/pgate unlock BloodMoon");
        Main.bloodMoon = true;
        Assert.Equal("", host.Tick());
        Assert.True(Main.bloodMoon);
    }

    [Fact]
    public void Reload_ReadsTheFileAgainAndDropsOverrides()
    {
        using var host = new Host();
        host.Run("/pgate unlock Golem override");
        var gates = JObject.Parse(File.ReadAllText(Host.GateFile));
        gates["KingSlime"]!["UnlockTime"] = DateTime.MinValue;
        File.WriteAllText(Host.GateFile, gates.ToString());

        // Reloading reads the file again and drops the session override on Golem. Its saved
        // MaxValue then closes it.
        GeneralHooks.OnReloadEvent();

        Assert.Contains("[Golem] is not allowed", host.Run("/pgate check Golem"));
    }

    [Fact]
    public void Unload_TakesTheHooksOff()
    {
        using var host = new Host();

        // After Dispose none of the three hooks acts: the update leaves the blood moon on, a gated
        // boss stays, and a reload writes no file.
        host.Plugin.Dispose();

        Main.bloodMoon = true;
        Assert.Equal("", host.Tick());
        Assert.True(Main.bloodMoon);
        Assert.True(host.Spawn(NPCID.KingSlime).npc.active);
        File.Delete(Host.GateFile);
        GeneralHooks.OnReloadEvent();
        // The file is not recreated, which shows the reload handler is gone.
        Assert.False(File.Exists(Host.GateFile));
    }
}
