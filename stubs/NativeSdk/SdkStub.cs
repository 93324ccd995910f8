// Stand-in for the game's native iOS SDK: sign-in by channel or token, account links, the store's catalogue
// (products.json), billing that answers unpaid, analytics, tracking permission and the review prompt, all kept
// in memory for the run. Like the SDK, it answers by a message to the object "LorsaNexFacade".
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;

namespace NativeSdk
{
    public static class SdkStub
    {
        private delegate int Handler(string name, int argc, IntPtr argv);

        [DllImport("__Internal")]
        private static extern void SdkStubRegister(Handler handler);

        // Kept alive here: the native side holds on to it.
        private static readonly Handler handler = Handle;

        private class Account
        {
            public int userId;
            public string token;
            public string channel;
            public HashSet<string> channels = new HashSet<string>();
        }

        private static readonly Dictionary<string, string> channels = new Dictionary<string, string>
        {
            { "Guest", "tyGuest" }, { "Google", "google" }, { "Facebook", "fb" }, { "Apple", "ios13" },
        };
        private static readonly List<Account> accounts = new List<Account>();
        private static Account session;
        private static int att;

        /// <summary>Every call the game made, one line each: name and arguments.</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>Billing answers unpaid; only a test's own call sets this.</summary>
        public static bool Paid;

        public static void Register()
        {
            SdkStubRegister(handler);
        }

        private static int Handle(string name, int argc, IntPtr argv)
        {
            var args = new string[argc];
            for (int i = 0; i < argc; i++)
            {
                args[i] = Marshal.PtrToStringUTF8(Marshal.ReadIntPtr(argv, i * IntPtr.Size));
            }
            var line = name + "(" + string.Join(", ", args) + ")";
            Calls.Add(line);
            Console.WriteLine("[sdk] " + line);

            var suffix = channels.Keys.FirstOrDefault(name.EndsWith);
            var channel = suffix == null ? null : channels[suffix];
            switch (suffix == null ? name : name.Substring(0, name.Length - suffix.Length))
            {
                case "UnityLoginBy":
                    SignIn(accounts.FirstOrDefault(x => x.channels.Contains(channel)) ?? NewAccount(channel), channel);
                    break;
                case "UnityLoginByTokenFun":
                    var holder = accounts.FirstOrDefault(x => x.token == args[0]);
                    if (holder == null)
                    {
                        Answer("LoginResult", "{\"code\":1}");
                    }
                    else
                    {
                        SignIn(holder, holder.channel);
                    }
                    break;
                case "UnityLogout":
                    session = null;
                    break;
                case "Link":
                    var linked = session != null && !accounts.Any(x => x != session && x.channels.Contains(channel));
                    if (linked)
                    {
                        session.channels.Add(channel);
                    }
                    Answer("LinkAccoutResult", linked ? "1" : "0");
                    break;
                case "IsLinked":
                    Answer("CheckLinkResult", session == null ? "-1" : session.channels.Contains(channel) ? "1" : "0");
                    break;
                case "GetSKUList":
                    var catalogue = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "products.json")));
                    Answer("SKUListResult", new JObject { ["code"] = 0, ["respObj"] = catalogue }.ToString());
                    break;
                case "UnityKnow":
                    Answer("PayResult", Paid
                        ? "{\"code\":\"0\",\"errStr\":\"\"}"
                        : "{\"code\":\"1\",\"errStr\":\"not paid: this store takes no payment\"}");
                    break;
                case "RequestATT":
                    att = 2;
                    Answer("RequestATTResult", "1");
                    break;
                case "GetATT":
                    return att;
            }
            return 0;
        }

        private static Account NewAccount(string channel)
        {
            var account = new Account { userId = 10001 + accounts.Count };
            account.channels.Add(channel);
            accounts.Add(account);
            return account;
        }

        private static void SignIn(Account account, string channel)
        {
            account.token = Guid.NewGuid().ToString("N");
            account.channel = channel;
            session = account;
            var result = new JObject
            {
                ["userId"] = account.userId,
                ["token"] = account.token,
                ["jwttoken"] = "jwt." + Guid.NewGuid().ToString("N"),
                ["loginChannelTypeC"] = channel,
            };
            Answer("LoginResult", new JObject { ["code"] = 0, ["respObj"] = new JObject { ["result"] = result } }.ToString());
        }

        private static void Answer(string method, string value)
        {
            GameObject.Find("LorsaNexFacade").SendMessage(method, value);
        }
    }
}
