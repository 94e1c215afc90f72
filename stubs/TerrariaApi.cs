// Stand-in for the server's plug-in API (TerrariaApi.Server): the plug-in base class and the two
// hooks that the plug-in registers, which the host fires with Invoke.
using System;
using System.Collections.Generic;
using Terraria;
using TShockAPI;

namespace TerrariaApi.Server
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApiVersionAttribute : Attribute
    {
        public ApiVersionAttribute(int major, int minor) { }
    }

    public abstract class TerrariaPlugin : IDisposable
    {
        protected TerrariaPlugin(Main game) { }

        public abstract string Name { get; }
        public abstract Version Version { get; }
        public abstract string Author { get; }
        public abstract string Description { get; }

        public abstract void Initialize();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public class NpcSpawnEventArgs : EventArgs
    {
        public int NpcId;
    }

    public class HandlerCollection<TArgs>
    {
        private readonly List<Action<TArgs>> handlers = new List<Action<TArgs>>();

        public void Register(TerrariaPlugin registrant, Action<TArgs> handler) => handlers.Add(handler);

        public void Deregister(TerrariaPlugin registrant, Action<TArgs> handler) => handlers.Remove(handler);

        /// <summary>Runs every handler; one that throws is logged, as the server does, and the rest still run.</summary>
        public void Invoke(TArgs args)
        {
            foreach (Action<TArgs> handler in handlers.ToArray())
            {
                try { handler(args); }
                catch (Exception ex) { TShock.Log.ConsoleError(ex.ToString()); }
            }
        }
    }

    public static class ServerApi
    {
        public static class Hooks
        {
            public static readonly HandlerCollection<EventArgs> GameUpdate = new HandlerCollection<EventArgs>();
            public static readonly HandlerCollection<NpcSpawnEventArgs> NpcSpawn = new HandlerCollection<NpcSpawnEventArgs>();
        }
    }
}
