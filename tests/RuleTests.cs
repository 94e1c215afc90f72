/*
 * Checks the rules under the features, each through a fresh Host. It covers unknown and reserved
 * engagement names, missing and bad arguments, and an invasion type with no gate. It also covers a
 * logged-out player's plain output, a corrupt gate file, override precedence and an unlock time
 * already past.
 */
using Terraria;

namespace PluginTemplate.Tests;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// The full error line, so the exact comparison below also proves nothing else is written.
    /// </summary>
    private const string InvalidEngagement = "[error]: Invalid engagement. Type /pgate list for a list of valid Engagement types.";

    [Fact]
    public void Pgate_UnknownEngagement_IsRejectedByEveryForm()
    {
        using var host = new Host();

        foreach (string option in new[] { "lock", "unlock", "check", "ro" })
        {
            Assert.Contains(InvalidEngagement, host.Run($"/pgate {option} Nope"));
            // UnusedOrError is a real enum name but is refused like an unknown one, with exactly
            // one line of output.
            Assert.Equal($"to Player {InvalidEngagement}\n", host.Run($"/pgate {option} UnusedOrError"));
        }
    }

    [Fact]
    public void UnmappedInvasion_SkipsOnlyItsOwnGateAndTheWorldSyncStillGoesOut()
    {
        using var host = new Host();
        Main.bloodMoon = true;
        // Invasion type 9 maps to no engagement.
        Main.invasionType = 9;

        string told = host.Tick();

        Assert.Contains("to All [plain]: Event 'BloodMoon' is currently disabled.", told);
        Assert.Contains("to All [packet]: WorldInfo", told);
        // Only the unmapped invasion is skipped: the blood moon still stops, the world sync still
        // goes out, and the type stays 9.
        Assert.Equal(9, Main.invasionType);
        // A second update is silent, since the blood moon is already off and nothing gates type 9.
        Assert.Equal("", host.Tick());
    }

    [Fact]
    public void Pgate_MissingArgument_GivesEachFormsUsage()
    {
        using var host = new Host();

        Assert.Contains("[error]: Usage: /pgate <option>.", host.Run("/pgate"));
        // No option and an unknown option both get the general usage, while each form missing its
        // engagement gets its own.
        Assert.Contains("[error]: Usage: /pgate <option>.", host.Run("/pgate frobnicate"));
        Assert.Contains("[error]: Usage: /pgate lock <engagement>", host.Run("/pgate lock"));
        Assert.Contains("[error]: Usage: /pgate unlock <engagement>", host.Run("/pgate unlock"));
        Assert.Contains("[error]: Usage: /pgate check <engagement>", host.Run("/pgate check"));
        Assert.Contains("[error]: Usage: /pgate resetoverride <engagement>", host.Run("/pgate resetoverride"));
    }

    [Fact]
    public void Pgate_BadThirdArgument_ChangesNothing()
    {
        using var host = new Host();

        foreach (string option in new[] { "lock", "unlock" })
        {
            // "soon" is none of "true", "override" or a date.
            Assert.Contains("[error]: Invalid parameter. Must be \"true\", \"override\", or a valid DateTime", host.Run($"/pgate {option} KingSlime soon"));
        }
        // The rejected argument neither saved a time nor set an override.
        Assert.Equal(DateTime.MaxValue, Host.SavedUnlockTime(Engagements.KingSlime));
        Assert.Contains("[Override : N/A]", host.Run("/pgate check KingSlime"));
    }

    [Fact]
    public void State_ForAPlayerNotLoggedIn_IsPlainText()
    {
        using var host = new Host();
        host.Player.IsLoggedIn = false;

        string state = host.Run("/state");

        Assert.Contains("[info]: Blood Moon: Locked. | Slime Rain: Locked. | ", state);
        // A logged-out player gets the list with no colour tags and no item icons.
        Assert.DoesNotContain("[c/", state);
        Assert.DoesNotContain("[i:2489]", state);
    }

    [Fact]
    public void CorruptGateFile_IsReplacedByTheDefaults()
    {
        // Text that is not JSON is replaced by the defaults, every gate locked with MaxValue.
        using var host = new Host("{ this is not json");

        Assert.Equal(DateTime.MaxValue, Host.SavedUnlockTime(Engagements.MoonLord));
        Assert.Contains("[KingSlime] is not allowed", host.Run("/pgate check KingSlime"));
    }

    [Fact]
    public void Override_WinsOverTheUnlockTimeBothWays()
    {
        using var host = new Host();
        host.Run("/pgate unlock KingSlime");
        // The saved MinValue would open KingSlime, but the lock override closes it. Golem's saved
        // MaxValue is opened by its override.
        host.Run("/pgate lock KingSlime override");
        host.Run("/pgate unlock Golem override");

        Assert.Contains("[KingSlime] is not allowed", host.Run("/pgate check KingSlime"));
        Assert.Contains("[Golem] is allowed", host.Run("/pgate check Golem"));
    }

    [Fact]
    public void Gate_WhoseUnlockTimeHasPassed_IsOpen()
    {
        using var host = new Host();
        // The time includes seconds and lies one minute in the past, so the gate is already open.
        host.Run($"/pgate lock KingSlime \"{DateTime.Now.AddMinutes(-1):yyyy-MM-dd HH:mm:ss}\"");

        // Once the time has passed, the gated boss survives its spawn and the gate shows as
        // unlocked.
        Assert.True(host.Spawn(Terraria.ID.NPCID.KingSlime).npc.active);
        Assert.Contains("[c/00ff00:King Slime: Unlocked.]", host.Run("/state"));
    }
}
