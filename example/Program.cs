// The host's part: loads the plug-in as the game server does and lets one player drive it from the
// console, one line at a time, with a game update after each line. See README.md for the lines.
using PluginTemplate;
using Terraria;
using Terraria.GameContent.Events;
using TerrariaApi.Server;
using TShockAPI;
using TShockAPI.Hooks;

// The first argument, if any, names the save folder. It is created before the plug-in is made and
// initialized.
TShock.SavePath = args.Length > 0 ? args[0] : "tshock";
Directory.CreateDirectory(TShock.SavePath);
var player = new TSPlayer("Player") { IsLoggedIn = true };
// Initialize runs once before any line is read, and Dispose runs after the input ends.
var plugin = new ProgressionGates(new Main());
plugin.Initialize();

string? line;
// ReadLine returns null at the end of input, which ends the loop.
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so "spawn  50" gives ["spawn", "50"] and a blank line gives the
    // empty array matched by case [].
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Cases are tried in order. "/reload" alone is handled here, but "/reload x" falls through to
    // the command handler.
    switch (words)
    {
        case ["/login"]: player.IsLoggedIn = true; break;
        case ["/logout"]: player.IsLoggedIn = false; break;
        case ["/reload"]: GeneralHooks.OnReloadEvent(); break;
        // A non-numeric id fails the guard and ends at default. The printed state shows whether
        // the spawn hook removed the NPC.
        case ["spawn", var id] when int.TryParse(id, out int type):
            NPC npc = Main.npc[NPC.NewNPC(type)];
            Console.WriteLine($"{npc.FullName} in slot {npc.whoAmI}: {(npc.active ? "active" : "removed")}");
            break;
        // Start switches the event on inside the guard. An unknown name returns false and falls
        // through to default.
        case ["start", var name] when Start(name): break;
        // Any positive type then shows in the report as "invasion N".
        case ["invade", var id] when int.TryParse(id, out int type):
            Main.invasionType = type;
            Main.invasionSize = 100;
            break;
        // The whole line is passed on rather than the words, so a quoted date stays one parameter.
        case [var command, ..] when command.StartsWith('/'): Commands.HandleCommand(player, line); break;
        case []: break;
        default: Console.WriteLine($"Unknown line: {line}"); break;
    }
    // One update follows every line, even an unknown or empty one, so the report shows what the
    // gates left running.
    ServerApi.Hooks.GameUpdate.Invoke(EventArgs.Empty);
    var active = new (bool, string)[]
    {
        (Main.slimeRain, "slimerain"), (Main.bloodMoon, "bloodmoon"), (Main.snowMoon, "frostmoon"),
        (Main.pumpkinMoon, "pumpkinmoon"), (Main.eclipse, "eclipse"), (NPC.MoonLordCountdown > 0, "moonlord"),
        (NPC.LunarApocalypseIsUp, "lunar events"), (DD2Event.Ongoing, "oldonesarmy"),
        (Main.invasionType > 0, $"invasion {Main.invasionType}"),
    }.Where(e => e.Item1).Select(e => e.Item2).ToList();
    Console.WriteLine($"Active events: {(active.Count > 0 ? string.Join(", ", active) : "none")}");
}
plugin.Dispose();

static bool Start(string name)
{
    switch (name)
    {
        case "slimerain": Main.slimeRain = true; break;
        case "bloodmoon": Main.bloodMoon = true; break;
        case "frostmoon": Main.snowMoon = true; break;
        case "pumpkinmoon": Main.pumpkinMoon = true; break;
        case "eclipse": Main.eclipse = true; break;
        case "moonlord":
            // A positive countdown and the lunar flags make both "moonlord" and "lunar events"
            // show as active.
            NPC.MoonLordCountdown = 3600;
            NPC.LunarApocalypseIsUp = NPC.TowerActiveNebula = NPC.TowerActiveSolar = NPC.TowerActiveStardust = NPC.TowerActiveVortex = true;
            break;
        case "oldonesarmy": DD2Event.Ongoing = true; break;
        default: return false;
    }
    return true;
}
