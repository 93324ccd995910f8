/*
 * Checks sign-in by channel and by saved token, and sign-out, against the SDK stub, which reuses
 * the account holding a channel and hands out a new token at each sign-in.
 */
using lorsanex;
using NativeSdk;
using System.Threading.Tasks;
using Xunit;

namespace angler.Tests
{
    public class LoginTests
    {
        [Fact]
        public async Task GuestSignsInAndTheAccountIsSaved()
        {
            var facade = Host.SignedOut();

            var info = await facade.Login(EAccoutType.hwGuest);

            Assert.True(info.isSuccess);
            var saved = LorsaNexFacade.AccountInfo.GetSavedAccoutInfo();
            Assert.Equal(info.userId, saved.userId);
            Assert.Equal(EAccoutType.hwGuest, saved.channel);
            Assert.Contains(EAccoutType.hwGuest, saved.linkedAccout);
            Assert.True(LorsaNexFacade.IsLoggedIn);
        }

        [Fact]
        public async Task SigningInWithALinkedChannelKeepsTheSavedAccount()
        {
            var facade = Host.SignedOut();
            var guest = await facade.Login(EAccoutType.hwGuest);
            await facade.LinkAccount(EAccoutType.hwGoogle);
            facade.Logout();
            await facade.Login(EAccoutType.hwGuest);
            Assert.DoesNotContain(EAccoutType.hwGoogle, LorsaNexFacade.AccountInfo.GetSavedAccoutInfo().linkedAccout);

            // The stub signs Google in to the guest account that holds the link, so the user ids
            // match; the saved channel stays guest and Google is added to its list.
            var google = await facade.Login(EAccoutType.hwGoogle);

            var saved = LorsaNexFacade.AccountInfo.GetSavedAccoutInfo();
            Assert.Equal(guest.userId, google.userId);
            Assert.Equal(guest.userId, saved.userId);
            Assert.Equal(EAccoutType.hwGuest, saved.channel);
            Assert.Contains(EAccoutType.hwGoogle, saved.linkedAccout);
        }

        [Fact]
        public async Task LoginByTokenNeedsASavedAccountThatTheSdkKnows()
        {
            var facade = Host.SignedOut();
            var calls = SdkStub.Calls.Count;
            // Host.SignedOut cleared the saved account, and with none the facade fails without
            // calling the SDK, as the unchanged count shows.
            var none = await facade.LoginByToken();
            Assert.False(none.isSuccess);
            Assert.Equal(calls, SdkStub.Calls.Count);

            var guest = await facade.Login(EAccoutType.hwGuest);
            // The stub matches the saved token to the guest account and signs it in again, issuing
            // it a fresh token.
            var again = await facade.LoginByToken();
            Assert.True(again.isSuccess);
            Assert.Equal(guest.userId, again.userId);

            var saved = LorsaNexFacade.AccountInfo.GetSavedAccoutInfo();
            // A token the stub never issued makes it answer code 1, which the facade passes on.
            saved.token = "unknown";
            saved.Save();
            var refused = await facade.LoginByToken();
            Assert.False(refused.isSuccess);
            Assert.Equal(1, refused.code);
        }

        [Fact]
        public async Task LogoutForgetsTheAccount()
        {
            var facade = Host.SignedOut();
            await facade.Login(EAccoutType.hwGuest);

            facade.Logout();

            Assert.False(LorsaNexFacade.IsLoggedIn);
            Assert.Null(LorsaNexFacade.AccountInfo.GetSavedAccoutInfo());
            // The stub strips the channel suffix Guest from this name and clears its session.
            Assert.Equal("UnityLogoutGuest()", SdkStub.Calls[^1]);
        }
    }
}
