/*
 * Checks account linking through the facade against the SDK stub, whose accounts and links persist
 * across tests in the run, so the guest account keeps links made by earlier tests.
 */
using lorsanex;
using NativeSdk;
using System.Threading.Tasks;
using Xunit;

namespace angler.Tests
{
    public class LinkTests
    {
        [Fact]
        public async Task LinkAccountLinksAChannelOnce()
        {
            var facade = Host.SignedOut();
            Assert.False(await facade.LinkAccount(EAccoutType.Apple));

            await facade.Login(EAccoutType.hwGuest);
            Assert.True(await facade.LinkAccount(EAccoutType.Apple));
            Assert.Contains(EAccoutType.Apple, LorsaNexFacade.AccountInfo.GetSavedAccoutInfo().linkedAccout);

            // The call count must not change: a channel that the saved account already lists is
            // answered without asking the SDK.
            var calls = SdkStub.Calls.Count;
            Assert.True(await facade.LinkAccount(EAccoutType.Apple));
            Assert.Equal(calls, SdkStub.Calls.Count);
        }

        [Fact]
        public async Task LinkCheckAsksTheSdkForLinksTheAccountDoesNotList()
        {
            var facade = Host.SignedOut();
            await facade.Login(EAccoutType.hwGuest);
            await facade.LinkAccount(EAccoutType.hwGoogle);
            facade.Logout();
            await facade.Login(EAccoutType.hwGuest);
            // Signing in again leaves the saved link list without Google, though the SDK account
            // still holds it.
            Assert.DoesNotContain(EAccoutType.hwGoogle, LorsaNexFacade.TYAccountInfo.linkedAccout);

            Assert.False(await facade.LinkCheck(EAccoutType.hwFacebook));
            Assert.True(await facade.LinkCheck(EAccoutType.hwGoogle));
            Assert.Contains(EAccoutType.hwGoogle, LorsaNexFacade.AccountInfo.GetSavedAccoutInfo().linkedAccout);
        }

        [Fact]
        public async Task LinkCheckIsFalseWhenTheSdkHasNoSession()
        {
            var facade = Host.SignedOut();
            await facade.Login(EAccoutType.hwGuest);
            // Ends the session on the SDK side only; the facade still counts as signed in, so the
            // check must reach the SDK, which answers -1 without a session.
            UnityBridgeFunc.UnityLogOutByChannel(EAccoutType.hwGuest);

            Assert.False(await facade.LinkCheck(EAccoutType.hwFacebook));
            Assert.Equal("IsLinkedFacebook()", SdkStub.Calls[^1]);
        }
    }
}
