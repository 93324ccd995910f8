// The start: plays the host's part. It registers the native SDK stand-in, loads the game's config.json,
// creates the facade, then reads commands from standard input, one a line, and prints each result as JSON.
using asap.core;
using lorsanex;
using NativeSdk;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

// The SDK handler and the config are registered before the facade is initialised, because
// Container.Resolve throws for a type that was never registered.
SdkStub.Register();
// The explicit IConfig type argument is the lookup key, so an instance registered as JsonConfig
// would not be found by Resolve<IConfig>.
GContext.container.RegisterInstance<IConfig>(new JsonConfig(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.json"))));
var facade = LorsaNexFacade.Instance;
facade.Init();

const string usage = "commands: login guest|google|facebook|apple, token, logout, link|check google|facebook|apple, signout, att, "
    + "track <type> <name> <content>, skus, pay <productId> <count> <usdprice>, review <url>, server <url>";
var channels = new Dictionary<string, EAccoutType>
{
    { "guest", EAccoutType.hwGuest }, { "google", EAccoutType.hwGoogle }, { "facebook", EAccoutType.hwFacebook }, { "apple", EAccoutType.Apple },
};
// Holds the catalogue from the last skus command; pay looks products up here, so a pay before any
// skus answers unknown product.
ProductListInfo skus = null;

// Returns what to print: a string as it is, any other object as JSON, and null for nothing; a
// failed when guard falls through to usage.
async Task<object> Run(string[] w)
{
    // A channel needs exactly two words, so "login guest now" gets none and prints usage.
    var channel = w.Length == 2 && channels.TryGetValue(w[1], out var c) ? c : EAccoutType.none;
    // Linking is only for Google, Facebook and Apple: the SDK has no guest link to answer.
    var linkable = channel != EAccoutType.none && channel != EAccoutType.hwGuest;
    // A blank line splits to no words, so FirstOrDefault gives null and only the default case
    // matches.
    switch (w.FirstOrDefault())
    {
        case "login" when channel != EAccoutType.none: return await facade.Login(channel);
        case "token": return await facade.LoginByToken();
        case "logout": facade.Logout(); return new { LorsaNexFacade.IsLoggedIn };
        case "link" when linkable: return await facade.LinkAccount(channel);
        case "check" when linkable: return await facade.LinkCheck(channel);
        case "signout": facade.Signout(); return null;
        case "att": return new { attInfo = await facade.RequestATT(), isAttAccepted = facade.IsAttAccepted() };
        case "track" when w.Length == 4: facade.EventTrack(int.Parse(w[1]), w[2], w[3]); return null;
        case "skus": return skus = await facade.GetSKUList();
        case "pay" when w.Length == 4:
            var prod = skus?.products?.FirstOrDefault(x => x.ProdID == w[1]);
            return prod == null ? "unknown product " + w[1] + ": run skus first" : await facade.Pay(prod, int.Parse(w[2]), float.Parse(w[3]));
        case "review" when w.Length == 2: AppRequestReview.RequestReview(w[1]); return null;
        case "server" when w.Length == 2: UnityBridgeFunc.UnityResetServerUrl(w[1]); return null;
        default: return usage;
    }
}

string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        // Gives at most four words, and the fourth keeps the rest of the line with its spaces, so
        // track content may contain spaces; repeated spaces make no empty words.
        var result = await Run(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
        if (result != null)
        {
            Console.WriteLine(result as string ?? JsonConvert.SerializeObject(result));
        }
    }
    catch (Exception e)
    {
        // Any failure, such as a number that int.Parse or float.Parse rejects, is printed and the
        // next line is still read.
        Console.WriteLine("error: " + e.Message);
    }
}
