using lorsanex;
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
    }
}
