/*
 * Stores the gate table as indented JSON in the TShock save folder, keyed by engagement. Load
 * replaces ProgressionGates.Gates with one new gate for each engagement except UnusedOrError. When
 * the file parses, each gate takes its unlock time from it. Otherwise every gate is built locked
 * and written back through SaveConfig.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TShockAPI;

namespace PluginTemplate
{
    internal static class Config
    {
        private static readonly string ConfigFile = Path.Combine(TShock.SavePath, "ProgressionGates.config");

        internal static void Load() {
            if (File.Exists(ConfigFile)) {
                try {
                    // Only UnlockTime is written per gate, so overrides never survive a reload. The
                    // gates are rebuilt from the saved times so each knows its engagement, and an
                    // engagement missing from the file starts locked with no date.
                    Dictionary<Engagements, EngagementGate>? config = JsonConvert.DeserializeObject<Dictionary<Engagements, EngagementGate>>(File.ReadAllText(ConfigFile));
                    // If the file holds the JSON literal null, deserialization returns null. Load
                    // then falls through to the all-locked defaults, and those overwrite the file.
                    if (config != null)
                    {
                        ProgressionGates.Gates = Enum.GetValues<Engagements>()
                        .Where(e => e != Engagements.UnusedOrError)
                        .ToDictionary(e => e, e => new EngagementGate(e, config.TryGetValue(e, out EngagementGate? gate) ? gate.UnlockTime : DateTime.MaxValue));
                        return;
                    }
                }catch (Exception ex)
                {
                    // A read or parse failure is only logged. The locked defaults below are then
                    // saved over the file, so the unlock times it held are lost.
                    Console.WriteLine($"Error loading config: {ex.Message}");
                }
            }
            ProgressionGates.Gates = (Enum.GetValues<Engagements>()
            .Where(e => e != Engagements.UnusedOrError)
            .ToDictionary(e => e, e => new EngagementGate(e, DateTime.MaxValue)));

            SaveConfig();
        }

        internal static void SaveConfig() {
            try
            {
                var config = JsonConvert.SerializeObject(ProgressionGates.Gates, Formatting.Indented);
                File.WriteAllText(ConfigFile, config);
            }
            catch (Exception ex) {
                Console.WriteLine($"Error saving config: {ex.Message}");
            }
        }

    }
}
