// Stand-in for the server's administration layer (TShockAPI): the save folder, the console log,
// players, chat commands and the reload hook. A message or packet sent to a player is written to
// standard output, one line each, naming the receiver. No permissions, accounts or network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Terraria;

namespace TShockAPI
{
    public static class TShock
    {
        public static string SavePath = "tshock";
        public static readonly ConsoleLog Log = new ConsoleLog();
    }

    public class ConsoleLog
    {
        public void ConsoleError(string message) => Console.Error.WriteLine(message);
    }

    public enum PacketTypes
    {
        WorldInfo,
        NpcUpdate,
        MoonLordCountdown,
    }

    public class TSPlayer
    {
        public static readonly TSPlayer All = new TSPlayer("All");
        public static readonly TSServerPlayer Server = new TSServerPlayer();

        public readonly string Name;
        public bool IsLoggedIn;

        public TSPlayer(string name) { Name = name; }

        public void SendMessage(string msg, Color color) => Write("plain", msg);
        public void SendInfoMessage(string msg) => Write("info", msg);
        public void SendErrorMessage(string msg) => Write("error", msg);
        public void SendSuccessMessage(string msg) => Write("success", msg);

        public void SendData(PacketTypes msgType, string text = "", int number = 0) => Write("packet", $"{msgType} {number}");

        private void Write(string kind, string text) => Console.WriteLine($"to {Name} [{kind}]: {text}");
    }

    /// <summary>The server's own player, through which the world's events are switched.</summary>
    public class TSServerPlayer : TSPlayer
    {
        public TSServerPlayer() : base("Server") { }

        public void SetBloodMoon(bool bloodMoon) => Main.bloodMoon = bloodMoon;
        public void SetFrostMoon(bool snowMoon) => Main.snowMoon = snowMoon;
        public void SetPumpkinMoon(bool pumpkinMoon) => Main.pumpkinMoon = pumpkinMoon;
        public void SetEclipse(bool eclipse) => Main.eclipse = eclipse;
    }

    public delegate void CommandDelegate(CommandArgs args);

    public class CommandArgs
    {
        public readonly TSPlayer Player;
        public readonly List<string> Parameters;

        public CommandArgs(TSPlayer player, List<string> parameters)
        {
            Player = player;
            Parameters = parameters;
        }
    }

    public class Command
    {
        public readonly CommandDelegate CommandDelegate;
        public readonly string[] Names;

        public Command(string permission, CommandDelegate cmd, params string[] names)
        {
            CommandDelegate = cmd;
            Names = names;
        }
    }

    public static class Commands
    {
        public static readonly List<Command> ChatCommands = new List<Command>();

        /// <summary>
        /// Runs a chat line such as "/pgate lock KingSlime "2030-01-01 12:00"": the words after the
        /// command's name are its parameters, and double-quoted words stay one parameter.
        /// </summary>
        public static void HandleCommand(TSPlayer player, string text)
        {
            List<string> words = Regex.Matches(text.TrimStart('/'), "\"([^\"]*)\"|\\S+")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
            Command? command = ChatCommands.FirstOrDefault(c => words.Count > 0 && c.Names.Contains(words[0].ToLower()));
            if (command == null)
            {
                player.SendErrorMessage($"Unknown command: {text}");
                return;
            }
            try { command.CommandDelegate(new CommandArgs(player, words.Skip(1).ToList())); }
            catch (Exception ex)
            {
                player.SendErrorMessage("The command failed; the console has the details.");
                TShock.Log.ConsoleError(ex.ToString());
            }
        }
    }
}

namespace TShockAPI.Hooks
{
    public class ReloadEventArgs : EventArgs { }

    public static class GeneralHooks
    {
        public static event Action<ReloadEventArgs>? ReloadEvent;

        /// <summary>Raised by the host's own /reload.</summary>
        public static void OnReloadEvent() => ReloadEvent?.Invoke(new ReloadEventArgs());
    }
}
