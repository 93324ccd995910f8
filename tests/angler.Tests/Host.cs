using asap.core;
using lorsanex;
using NativeSdk;
using System;
using System.IO;
using Xunit;

// The facade and the SDK keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace angler.Tests
{
    /// <summary>Wires the game as the start does, once, and hands each test the facade signed out.</summary>
    static class Host
    {
        /// <summary>
        /// Kept so a test that swaps the config can restore it.
        /// </summary>
        public static readonly IConfig Config = new JsonConfig(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.json")));

        static Host()
        {
            SdkStub.Register();
            GContext.container.RegisterInstance(Config);
            LorsaNexFacade.Instance.Init();
        }

        public static LorsaNexFacade SignedOut()
        {
            // Logout also drops the saved account, so each test starts with none; the stub's
            // accounts stay.
            LorsaNexFacade.Instance.Logout();
            return LorsaNexFacade.Instance;
        }
    }
}
