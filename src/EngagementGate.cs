/*
 * Holds one engagement's gate: an unlock time, which is the only field written to JSON, and an
 * override kept only in memory. AllowedToSpawn is recomputed on every read, and an override of
 * true or false wins outright.
 */
using Newtonsoft.Json;
using System;

namespace PluginTemplate
{
    internal class EngagementGate
    {
        [JsonIgnore]
        public readonly Engagements Engagement;
        public DateTime UnlockTime;
        [JsonIgnore]
        private bool? Allowed_Override;
        [JsonIgnore]
        public bool AllowedToSpawn => DetermineAllowed();

        public EngagementGate(Engagements engagement, DateTime unlockTime) {
            this.Engagement = engagement;
            this.UnlockTime = unlockTime;
            this.Allowed_Override=null;
        }


        private bool DetermineAllowed() {
            if (Allowed_Override == true) return true;
            if (Allowed_Override == false) return false;
            // With no override, DateTime.MaxValue keeps the gate shut and DateTime.MinValue keeps
            // it open.
            return DateTime.Now >= UnlockTime;
        }

        public void OverrideAllowance(bool? allowed) => Allowed_Override=allowed;

        public void SetUnlockTime(DateTime unlockTime) { UnlockTime = unlockTime; }

        public bool? GetOverrideStatus() { return Allowed_Override; }
    }
}
