/*
 * Checks that sign-out opens an account page chosen by the configured AGG_SERVER, with sorted
 * parameters and an MD5 signature; the URL is read from the console, where the Application stub
 * prints OpenURL.
 */
using asap.core;
using lorsanex;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace angler.Tests
{
    public class SignoutTests
    {
        [Theory]
        [InlineData("https://sdk-online.example", "https://account-service.example/template/appCancel/note.html")]
        [InlineData("https://sdk-test.example", "https://account-service-test.example/appCancel/note.html")]
        public async Task SignoutOpensTheSignedAccountPageOfTheConfiguredServer(string server, string page)
        {
            var facade = Host.SignedOut();
            await facade.Login(EAccoutType.hwGuest);
            var account = LorsaNexFacade.TYAccountInfo;
            var output = new StringWriter();
            var console = Console.Out;
            // Registered as IConfig so it replaces the game's config; the finally block puts the
            // original back, since every test shares the container.
            GContext.container.RegisterInstance<IConfig>(new JsonConfig("{\"AGG_SERVER\":\"" + server + "\"}"));
            Console.SetOut(output);
            try
            {
                facade.Signout();
            }
            finally
            {
                Console.SetOut(console);
                GContext.container.RegisterInstance(Host.Config);
            }

            // Substring(8) drops the "OpenURL " prefix.
            var url = output.ToString().Split('\n').Single(x => x.StartsWith("OpenURL ")).Substring(8).Trim();
            Assert.StartsWith(page + "?", url);
            Assert.EndsWith("&isAbroad=1&lan=en", url);
            // For example, "a=1&b=2&sign=<hex>&isAbroad=1&lan=en" becomes "a=1&b=2" and
            // "<hex>&isAbroad=1&lan=en".
            var query = url.Substring(page.Length + 1).Split("&sign=");
            var parameters = query[0].Split('&');
            Assert.Equal(parameters.OrderBy(x => x, StringComparer.Ordinal), parameters);
            Assert.Contains("uid=" + account.userId, parameters);
            Assert.Contains("tysdktoken=" + account.token, parameters);
            Assert.Contains("sdkurl=" + server, parameters);
            // The signature is the lowercase hex MD5 of the joined parameter text with the app
            // secret appended.
            var sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(query[0] + "YOUR_APP_SECRET"))).ToLowerInvariant();
            Assert.Equal(sign + "&isAbroad=1&lan=en", query[1]);
        }
    }
}
