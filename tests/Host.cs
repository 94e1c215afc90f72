using Newtonsoft.Json.Linq;
using Terraria;
using Terraria.GameContent.Events;
using TerrariaApi.Server;
using TShockAPI;

// The plug-in keeps its gates and the world keeps its flags in static state, and what players are
// told is read off standard output, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginTemplate.Tests;

/// <summary>
/// Does the host's part for one test: a fresh world and gate file, the plug-in created with the
/// game and initialized, one logged-in player typing its chat commands, and the hooks fired.
/// </summary>
public sealed class Host : IDisposable
{
    // The plug-in fixes its file path at first use, so every test shares one save folder.
    public static readonly string GateFile;

    static Host()
    {
        TShock.SavePath = Directory.CreateTempSubdirectory("pgates").FullName;
        GateFile = Path.Combine(TShock.SavePath, "ProgressionGates.config");
    }

    private readonly StringWriter output = new();
    private readonly TextWriter console = Console.Out;
    public readonly TSPlayer Player = new("Player") { IsLoggedIn = true };
    public readonly ProgressionGates Plugin = new(new Main());

    /// <param name="gateFile">The gate file's text before loading; null starts with no file.</param>
    public Host(string? gateFile = null)
    {
        if (gateFile == null) File.Delete(GateFile); else File.WriteAllText(GateFile, gateFile);
        Main.slimeRain = Main.bloodMoon = Main.snowMoon = Main.pumpkinMoon = Main.eclipse = DD2Event.Ongoing = false;
        NPC.LunarApocalypseIsUp = NPC.TowerActiveNebula = NPC.TowerActiveSolar = NPC.TowerActiveStardust = NPC.TowerActiveVortex = false;
        NPC.MoonLordCountdown = Main.invasionType = Main.invasionSize = 0;
        foreach (NPC npc in Main.npc) npc.active = false;
        Commands.ChatCommands.Clear();
        Console.SetOut(output);
        Plugin.Initialize();
    }

    public string Run(string text) => Told(() => Commands.HandleCommand(Player, text));

    public string Tick() => Told(() => ServerApi.Hooks.GameUpdate.Invoke(EventArgs.Empty));

    public (NPC npc, string told) Spawn(int type)
    {
        int slot = 0;
        string told = Told(() => slot = NPC.NewNPC(type));
        return (Main.npc[slot], told);
    }

    public static DateTime SavedUnlockTime(Engagements engagement) =>
        (DateTime)JObject.Parse(File.ReadAllText(GateFile))[engagement.ToString()]!["UnlockTime"]!;

    private string Told(Action action)
    {
        output.GetStringBuilder().Clear();
        action();
        return output.ToString();
    }

    public void Dispose()
    {
        Plugin.Dispose();
        Console.SetOut(console);
    }
}
