/*
 * Runs a TShock plugin that holds back bosses, invasions and world events until each one's gate
 * allows them. Initialize wires a per-tick update hook, an NPC spawn hook, a reload hook and two
 * chat commands, then loads the shared Gates table through Config. On each tick OnUpdate checks
 * the active event and invasion flags against their gates, stops any that are closed, and sends
 * one world sync. OnSpawnNPC removes gated boss parts as they spawn. The commands show gates to
 * players and let managers change unlock times, which are saved, or overrides, which last only
 * until the next load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Terraria;
using Terraria.GameContent.Events;
using TerrariaApi.Server;
using TShockAPI;
using TShockAPI.Hooks;

namespace PluginTemplate
{
    /// <summary>
    /// Declares the plugin API version that the server checks before loading the plugin.
    /// </summary>
    [ApiVersion(2, 1)]
    public class ProgressionGates : TerrariaPlugin
    {
        #region Details
        public override string Name => "Progression Gates";
        public override Version Version => new Version(1, 0, 0);
        public override string Author => "Galvivel";
        public override string Description =>
            "Allows the gatekeeping of bosses, worldevents, and invasions until a specific time.";
        #endregion //Details

        /// <summary>
        /// Shared gate table, null until Config.Load first runs. Load fills it with every
        /// engagement except UnusedOrError and replaces the whole dictionary on each reload. For
        /// that reason callers filter out UnusedOrError before indexing, and should not keep a
        /// reference across a reload.
        /// </summary>
        internal static Dictionary<Engagements, EngagementGate> Gates;

        public ProgressionGates(Main game) : base(game){}
        
        /// <summary>
        /// Every handler registered here indexes Gates, which stays null until the Config.Load call
        /// at the end of this method.
        /// </summary>
        public override void Initialize()
        {

            GeneralHooks.ReloadEvent += OnReload;
            ServerApi.Hooks.GameUpdate.Register(this, OnUpdate);
            ServerApi.Hooks.NpcSpawn.Register(this, OnSpawnNPC);
            // Anyone with pgates.statecheck can view the table. The strings after the handler are
            // alternative command names.
            Commands.ChatCommands.Add(new Command("pgates.statecheck", StateCheck, "pstate", "state", "progressionstate", "serverstate"));
            // Changing gates needs the separate pgates.manage permission.
            Commands.ChatCommands.Add(new Command("pgates.manage", ProgressionManage, "pgate", "pmanage", "progressiongatesmanage"));
            Config.Load();

        }

        /// <summary>
        /// A reload rebuilds every gate from the file, which drops any session overrides set with
        /// /pgate.
        /// </summary>
        private void OnReload(ReloadEventArgs args)
        {
            Config.Load();
        }

        /// <summary>
        /// Runs on every game tick. Each block below tests one active flag and, when its gate is
        /// closed, turns the event off and announces it. activeEngagement is overwritten by each
        /// block in turn, so it only serves as the key for the block currently running.
        /// </summary>
        private void OnUpdate(EventArgs args)
        {
            Engagements activeEngagement = Engagements.UnusedOrError;
            // Records whether anything was stopped, so the world info goes out once at the end
            // instead of after each stop.
            bool packet_sent = false;

            #region Events
            if (Main.slimeRain) // Slime Rain
            {
                activeEngagement = Engagements.SlimeRain;
                if (!Gates[activeEngagement].AllowedToSpawn)
                {
                    Main.StopSlimeRain(true);
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;
                }
            }

            // The server call is what turns the flag off, so this block stays quiet on later ticks
            // and the message goes out once per start. If the event starts again, it is stopped
            // again on the next tick.
            if (Main.bloodMoon)
            {
                activeEngagement = Engagements.BloodMoon;
                if (!Gates[activeEngagement].AllowedToSpawn)
                {
                    TSPlayer.Server.SetBloodMoon(false);
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;
                }
            }

            if (Main.snowMoon)
            { 
                activeEngagement = Engagements.FrostMoon;
                if (!Gates[activeEngagement].AllowedToSpawn)
                {
                    TSPlayer.Server.SetFrostMoon(false);
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;
                }
            }

            if (Main.pumpkinMoon)
            {
                activeEngagement = Engagements.PumpkinMoon;
                if (!Gates[activeEngagement].AllowedToSpawn)
                {
                    TSPlayer.Server.SetPumpkinMoon(false);
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;

                }
            }

            if (Main.eclipse)
            {
                activeEngagement = Engagements.SolarEclipse;
                if (!Gates[activeEngagement].AllowedToSpawn)
                {
                    TSPlayer.Server.SetEclipse(false);
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;
                }
            }

            // A positive countdown means the Moon Lord summon is under way. When gated, the
            // countdown is zeroed and the lunar event and all four pillar flags are cleared, so
            // neither the fight nor the pillars stay active. The countdown packet tells clients to
            // drop their own timer.
            if (NPC.MoonLordCountdown > 0)
            {
                activeEngagement = Engagements.MoonLord;
                if (!Gates[activeEngagement].AllowedToSpawn)
                {
                    NPC.MoonLordCountdown = 0;
                    NPC.LunarApocalypseIsUp = false;
                    NPC.TowerActiveNebula = false;
                    NPC.TowerActiveSolar = false;
                    NPC.TowerActiveStardust = false;
                    NPC.TowerActiveVortex = false;
                    TSPlayer.All.SendData(PacketTypes.MoonLordCountdown);
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;
                }
            }

            // Covers the Old One's Army, which has its own ongoing flag rather than an invasion
            // type.
            if (DD2Event.Ongoing)
            {
                activeEngagement = Engagements.OldOnesArmy;
                if (!Gates[activeEngagement].AllowedToSpawn)
                {
                    DD2Event.StopInvasion(false);
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;
                }
            }
            #endregion // Events

            #region Invasions
            // Invasion types 5 and 6 are mapped onto the same gates as the frost moon and eclipse
            // flags above, so one gate covers both ways those events show up.
            if (Main.invasionType > 0) //we're on the invasion train
            {

                // Every case ignores the wave element, so only invasionType decides. For example,
                // invasionType 3 picks PirateInvasion whatever the wave number is.
                switch (Main.invasionType, Main.invasionWave)
                {
                    case (1, _): //goblin army ;P
                        activeEngagement = Engagements.GoblinArmy;
                        break;
                    case (2, _): //frost legion
                        activeEngagement = Engagements.FrostLegion;
                        break;
                    case (3, _): // pirate invasion
                        activeEngagement = Engagements.PirateInvasion;
                        break;
                    // Types 4 and 7 both map to MartianMadness, so a single gate holds back both.
                    case (4, _): // martian madness
                        activeEngagement = Engagements.MartianMadness;
                        break;
                    case (5, _): // frost moon
                        activeEngagement = Engagements.FrostMoon;
                        break;
                    case (6, _): // solar eclipse
                        activeEngagement = Engagements.SolarEclipse;
                        break;
                    case (7, _): // martian madness
                        activeEngagement = Engagements.MartianMadness;
                        break;
                    // Any other invasion type is not gated: only this check is skipped, and the
                    // WorldInfo sync below still covers events stopped earlier in this tick.
                    default:
                        activeEngagement = Engagements.UnusedOrError;
                        break;
                }

                // The UnusedOrError test must come first because Gates has no entry for it and
                // indexing it would throw.
                if (activeEngagement != Engagements.UnusedOrError && !Gates[activeEngagement].AllowedToSpawn)
                {
                    // Zeroing the type ends the invasion on the server. The next tick then sees
                    // invasionType 0 and skips this region.
                    Main.invasionType = 0;
                    Main.invasionSize = 0; // These will automagically fix the invasion icon, clientside
                    TSPlayer.All.SendMessage($"Event '{activeEngagement}' is currently disabled.", Color.MediumVioletRed);
                    packet_sent = true;
                }
            }
            #endregion //Invasions

            // Sent once even when several events were stopped in the same tick. Nothing is sent on
            // ticks that stopped nothing.
            if (packet_sent) { TSPlayer.All.SendData(PacketTypes.WorldInfo); } // Sync the events since they dropped the statui ;P
        }

        /// <summary>
        /// Runs for each NPC spawn. The NPC is read from its slot and mapped through
        /// EngagementsFunctions.FromID. It is ignored when the result is UnusedOrError, so ordinary
        /// enemies never touch Gates.
        /// </summary>
        private void OnSpawnNPC(NpcSpawnEventArgs args)
        {
            NPC npc = Main.npc[args.NpcId];
            Engagements engagement = EngagementsFunctions.FromID(npc.type);
            if (engagement == Engagements.UnusedOrError) { return; }
            if (!Gates[engagement].AllowedToSpawn)
            {
                // The slot is deactivated and its type cleared, then an NpcUpdate packet for that
                // slot tells every client to drop it. Because FromID lists each boss part, a part
                // spawned on its own is removed as well.
                npc.active = false;
                npc.type = 0;
                TSPlayer.All.SendData(PacketTypes.NpcUpdate, "", npc.whoAmI);
                TSPlayer.All.SendMessage($"{npc.FullName} is currently disabled.", Color.MediumVioletRed);

            }
        }



        /// <summary>
        /// With exactly one parameter the command only answers "why" or shows usage. With none, or
        /// with two or more, it prints the state table.
        /// </summary>
        private void StateCheck(CommandArgs args)
        {
            if (args.Parameters.Count == 1) {
                // The parameter is lowercased first, so "WHY" and "Why" also match.
                if (args.Parameters[0].ToLower() == "why")
                {
                    args.Player.SendInfoMessage("Progression is gated on our Survival Server in order to slow down the rate of progression so that players with: school, jobs, family, etc., have enough time to enjoy all of the content without feeling pressured to play or without having to miss certain pieces of content. If you don't like the idea of this or believe it is too slow, that's okay — you do not have to play here; the server is not designed to appeal to this preference. Yes, we are well aware you can complete a regularly Terraria playthrough in less than a week's time, but the difference is you control the pace at which you do your own playthrough, whereas this server is publicly available 24/7, and thus, state changes can occur without you present, resulting in you potentially missing content, etc. — things we explicitly want to avoid. We also believe giving the server more time to evolve helps build a stronger community and a more interesting server / server dynamic as opposed to a server that resets every week, clearing history and builds along with it.");
                    
                } else {
                    args.Player.SendErrorMessage($"Usage: /state [why]. /state why explains why we have progression gated on this server.");
                }
                return;
            }
            // For logged-in players each entry is wrapped in chat color tags. For players who are
            // not logged in, the tags and the item icons are left empty, so the text reads
            // plainly.
            string red = "[c/ff0000:", red_endl = "]", green = "[c/00ff00:", green_endl = "]";
            bool loggedIn = args.Player.IsLoggedIn;
            if (!loggedIn)
            {
                red = string.Empty;
                red_endl = string.Empty;
                green = string.Empty;
                green_endl = string.Empty;
            }
            // Entries are added in a fixed display order, and the explicit newlines group them
            // into rows. The third argument of each call is placed inside an item icon tag.
            var stateText = new System.Text.StringBuilder();
            AppendEvent(Engagements.BloodMoon, "Blood Moon", "4271");
            AppendEvent(Engagements.SlimeRain, "Slime Rain", "23"); //it's a boss, but it's a weather event so
            AppendEvent(Engagements.KingSlime, "King Slime", "2489");
            AppendEvent(Engagements.EyeOfCthulhu, "Eye of Cthulhu", "1360");
            AppendEvent(Engagements.GoblinArmy, "Goblin Army", "361");
            stateText.Append("\n");
            AppendEvent(Engagements.EaterOfWorlds, "Eater of Worlds", "1361");
            AppendEvent(Engagements.BrainOfCthulhu, "Brain of Cthulhu", "1362");
            AppendEvent(Engagements.OldOnesArmy, "Old One's Army", "3828");
            AppendEvent(Engagements.QueenBee, "Queen Bee", "1364");
            AppendEvent(Engagements.Deerclops, "Deerclops","5108");
            AppendEvent(Engagements.Skeletron, "Skeletron", "1363");
            stateText.Append("\n");
            AppendEvent(Engagements.WallOfFlesh, "Wall of Flesh", "1365");
            AppendEvent(Engagements.FrostLegion, "Frost Legion", "602");
            AppendEvent(Engagements.PirateInvasion, "Pirate Invasion", "1315");
            AppendEvent(Engagements.QueenSlime, "Queen Slime", "4958");
            stateText.Append("\n");
            AppendEvent(Engagements.Destroyer, "The Destroyer", "1366");
            AppendEvent(Engagements.Twins, "The Twins", "2106");
            AppendEvent(Engagements.SkeletronPrime, "Skeletron Prime", "1367");
            AppendEvent(Engagements.SolarEclipse, "Solar Eclipse", "2767");
            stateText.Append("\n");
            AppendEvent(Engagements.Plantera, "Plantera", "1370");
            AppendEvent(Engagements.PumpkinMoon, "Pumpkin Moon", "1844");
            AppendEvent(Engagements.FrostMoon, "Frost Moon", "1958");
            AppendEvent(Engagements.DukeFishron, "Duke Fishron", "2589");
            AppendEvent(Engagements.EmpressOfLight, "Empress of Light", "4783");
            stateText.Append("\n");
            AppendEvent(Engagements.Golem, "Golem", "1371");
            AppendEvent(Engagements.MartianMadness, "Martian Madness", "3358");
            AppendEvent(Engagements.LunaticCultist, "Lunatic Cultist", "3357");
            AppendEvent(Engagements.LunarPillars, "Lunar Pillars", "3572");
            AppendEvent(Engagements.MoonLord, "Moon Lord", "3595");
            // The legend goes out as its own message first, then the whole table as one message.
            args.Player.SendInfoMessage($"[i:367]World Progression State[i:1513]  (Locked = unable to encounter at this moment, but will be unlocked in the future; Unlocked = free to encounter right now).");
            args.Player.SendInfoMessage(stateText.ToString());
            
            // Local helper that writes into stateText and reads the color strings and login flag from
            // the enclosing method. It must stay after their setup. Each entry ends with " | ".
            void AppendEvent(Engagements eventType, string name, string icon)
            {
                // An open gate prints Unlocked. A closed gate prints Locked, and adds its unlock
                // date only when UnlockTime is not DateTime.MaxValue, since MaxValue means locked
                // with no date set. For example, a gate set to a future time shows "Locked (Unlock
                // Date: …)".
                if (Gates[eventType].AllowedToSpawn)
                {
                    stateText.Append($"{(loggedIn ? "[i:" + icon + "]" : string.Empty)}{green}{name}: Unlocked.{green_endl}");
                }
                else
                {
                    stateText.Append($"{(loggedIn ? "[i:" + icon + "]" : string.Empty)}{red}{name}: Locked");
                    if (Gates[eventType].UnlockTime != DateTime.MaxValue)
                    {
                        stateText.Append($" (Unlock Date: {Gates[eventType].UnlockTime})");
                    }
                    stateText.Append($".{red_endl}");
                }
                // The separator follows every entry, including the last one in each row.
                stateText.Append(" | ");
            }
        }
        /// <summary>
        /// Dispatches on the first parameter, lowercased. Any exception inside is caught, reported
        /// to the caller with its type and message, and logged in full to the console.
        /// </summary>
        private void ProgressionManage(CommandArgs args)
        {
            if (args.Parameters.Count < 1)
            {
                args.Player.SendErrorMessage("Usage: /pgate <option>. Options: lock, unlock, check, list, [r]eset[o]verride.");
                return;
            }
            try
            {
                switch (args.Parameters[0].ToLower())
                {
                    case "list":
                        // Names come straight from the enum, so each name listed is accepted by
                        // the case-insensitive Enum.TryParse in the other options.
                        var eventNames = string.Join(", ", Enum.GetNames(typeof(Engagements))
                            .Where(e => e != nameof(Engagements.UnusedOrError)));
                        args.Player.SendInfoMessage($"Engagements: {eventNames}");
                        break;
                    case "lock":
                        if (args.Parameters.Count < 2)
                        {
                            args.Player.SendErrorMessage("Usage: /pgate lock <engagement> [override/DateTime]. If override is used, the change is temporary. If DateTime is used, it sets the unlock time.");
                            break;
                        }
                        // With ignoreCase set to true, a name matches in any case. UnusedOrError
                        // is rejected because Gates has no entry for it.
                        if (Enum.TryParse(args.Parameters[1], true, out Engagements engagement) && engagement != Engagements.UnusedOrError)
                        {
                            // With no third argument, lock sets UnlockTime to DateTime.MaxValue
                            // and saves it, so the gate stays shut across restarts until a new
                            // time is set. An active override is left in place and still outranks
                            // this time.
                            if (args.Parameters.Count == 2)
                            {
                                Gates[engagement].SetUnlockTime(DateTime.MaxValue);
                                Config.SaveConfig();
                                args.Player.SendSuccessMessage($"[{engagement}] is now locked (Unlock time set to {Gates[engagement].UnlockTime}).");
                            }
                            else if (args.Parameters.Count >= 3)
                            {
                                // "true" or "override" only sets the in-memory override. Nothing
                                // is saved, so the lock lasts until the next reload or restart
                                // rebuilds the gates.
                                if (args.Parameters[2].ToLower() == "true" || args.Parameters[2].ToLower() == "override")
                                {
                                    Gates[engagement].OverrideAllowance(false);
                                    args.Player.SendSuccessMessage($"[{engagement}] is now locked for the remainder of the session.");
                                }
                                else if (DateTime.TryParse(args.Parameters[2], out DateTime unlockTime))
                                {
                                    // Any date that parses is stored and saved. Worked example: a
                                    // time one hour ahead keeps the gate shut for that hour, after
                                    // which it opens with no further command. A time already past
                                    // opens the gate at once unless an override holds it shut.
                                    Gates[engagement].SetUnlockTime(unlockTime);
                                    Config.SaveConfig();
                                    args.Player.SendSuccessMessage($"[{engagement}] is now locked until {unlockTime}.");
                                }
                                else
                                {
                                    args.Player.SendErrorMessage("Invalid parameter. Must be \"true\", \"override\", or a valid DateTime (e.g., \"2025-04-01 12:30:00\").");
                                }
                            }
                        }
                        else
                        {
                            args.Player.SendErrorMessage("Invalid engagement. Type /pgate list for a list of valid Engagement types.");
                        }
                        break;
                    case "unlock":
                        if (args.Parameters.Count < 2)
                        {
                            args.Player.SendErrorMessage("Usage: /pgate unlock <engagement> [override/DateTime]. If override is used, the change is temporary. If DateTime is used, it sets the unlock time.");
                            break;
                        }
                        // Mirrors lock. With no third argument, DateTime.MinValue opens the gate
                        // for good. The override form sets true, and a date sets when the gate
                        // opens.
                        if (Enum.TryParse(args.Parameters[1], true, out Engagements unlockEngagement) && unlockEngagement != Engagements.UnusedOrError)
                        {
                            if (args.Parameters.Count == 2)
                            {
                                Gates[unlockEngagement].SetUnlockTime(DateTime.MinValue);
                                Config.SaveConfig();
                                args.Player.SendSuccessMessage($"[{unlockEngagement}] is now unlocked (Unlock time set to {Gates[unlockEngagement].UnlockTime}).");
                            }
                            else if (args.Parameters.Count >= 3)
                            {
                                if (args.Parameters[2].ToLower() == "true" || args.Parameters[2].ToLower() == "override")
                                {
                                    Gates[unlockEngagement].OverrideAllowance(true);
                                    args.Player.SendSuccessMessage($"[{unlockEngagement}] is now unlocked for the remainder of the session.");
                                }
                                else if (DateTime.TryParse(args.Parameters[2], out DateTime unlockTime))
                                {
                                    Gates[unlockEngagement].SetUnlockTime(unlockTime);
                                    Config.SaveConfig();
                                    args.Player.SendSuccessMessage($"[{unlockEngagement}] will be unlocked at {unlockTime}.");
                                }
                                else
                                {
                                    args.Player.SendErrorMessage("Invalid parameter. Must be \"true\", \"override\", or a valid DateTime (e.g., \"2025-04-01 12:30:00\").");
                                }
                            }
                        }
                        else
                        {
                            args.Player.SendErrorMessage("Invalid engagement. Type /pgate list for a list of valid Engagement types.");
                        }
                        break;

                    case "check":
                        if (args.Parameters.Count < 2)
                        {
                            args.Player.SendErrorMessage("Usage: /pgate check <engagement>");
                            break;
                        }

                        // Reports the computed state together with its inputs, so a gate that is
                        // open by time but shut by override shows why. "all" is only tried after
                        // the engagement name fails to parse, and a null override prints as N/A.
                        if (Enum.TryParse(args.Parameters[1], true, out Engagements eventCheck) && eventCheck != Engagements.UnusedOrError)
                        {
                            if (Gates[eventCheck].AllowedToSpawn)
                            {
                                args.Player.SendSuccessMessage($"[{eventCheck}] is allowed (Unlock Time: {Gates[eventCheck].UnlockTime}) [Override : {(Gates[eventCheck].GetOverrideStatus() == null ? "N/A" : Gates[eventCheck].GetOverrideStatus())}].");
                            }
                            else
                            {
                                args.Player.SendErrorMessage($"[{eventCheck}] is not allowed (Unlock Time: {Gates[eventCheck].UnlockTime}) [Override : {(Gates[eventCheck].GetOverrideStatus() == null ? "N/A" : Gates[eventCheck].GetOverrideStatus())}].");
                            }
                        }
                        else if (args.Parameters[1].ToLower() == "all")
                        {
                            // Walks every gate in the table in the dictionary's enumeration order.
                            foreach (KeyValuePair<Engagements, EngagementGate> pair in Gates)
                            {
                                if (pair.Value.AllowedToSpawn)
                                {
                                    args.Player.SendSuccessMessage($"[{pair.Key}] is allowed (Unlock Time: {pair.Value.UnlockTime}) [Override : {(pair.Value.GetOverrideStatus() == null ? "N/A":pair.Value.GetOverrideStatus())}].");
                                }
                                else
                                {
                                    args.Player.SendErrorMessage($"[{pair.Key}] is not allowed (Unlock Time: {pair.Value.UnlockTime}) [Override : {(pair.Value.GetOverrideStatus() == null ? "N/A" : pair.Value.GetOverrideStatus())}].");
                                }
                            }
                        }
                        else
                        {
                            args.Player.SendErrorMessage("Invalid engagement. Type /pgate list for a list of valid Engagement types.");
                        }
                        break;
                    // Both spellings land on the same case.
                    case "resetoverride":
                    case "ro":
                        if (args.Parameters.Count < 2)
                        {
                            args.Player.SendErrorMessage("Usage: /pgate resetoverride <engagement>");
                            break;
                        }
                        // As with lock, unlock and check, UnusedOrError is rejected so it never
                        // reaches Gates.
                        if (Enum.TryParse(args.Parameters[1], true, out Engagements eventOver) && eventOver != Engagements.UnusedOrError)
                        {
                            // Clearing the override returns the gate to the unlock-time
                            // comparison. Nothing is saved because overrides are never written to
                            // the file.
                            Gates[eventOver].OverrideAllowance(null);
                            args.Player.SendSuccessMessage($"[{eventOver}] override has been reset.");
                        }
                        else
                        {
                            args.Player.SendErrorMessage("Invalid engagement. Type /pgate list for a list of valid Engagement types.");
                        }
                        break;
                    // Any unknown option shows the same usage text as a call with no parameters.
                    default:
                        args.Player.SendErrorMessage("Usage: /pgate <option>. Options: lock, unlock, check, list, [r]eset[o]verride.");
                        break;
                }
            }
            catch (Exception ex)
            {
                args.Player.SendErrorMessage($"An error occurred: {ex.GetType()}: {ex.Message}");
                TShock.Log.ConsoleError(ex.ToString());
            }
        }

        /// <summary>
        /// Removes the three hook handlers that Initialize added, and only when disposing managed
        /// state.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GeneralHooks.ReloadEvent -= OnReload;
                ServerApi.Hooks.GameUpdate.Deregister(this, OnUpdate);
                ServerApi.Hooks.NpcSpawn.Deregister(this, OnSpawnNPC);
            }
            base.Dispose(disposing);
        }
    }
}
