/*
 * Checks that tracking permission, analytics events and the review and server URLs reach the SDK
 * stub with their arguments.
 */
using lorsanex;
using NativeSdk;
using System.Threading.Tasks;
using Xunit;

namespace angler.Tests
{
    public class SdkTests
    {
        [Fact]
        public async Task TrackingIsAcceptedOnceThePromptAllowsIt()
        {
            var facade = Host.SignedOut();
            // The stub's permission value stays set for the rest of the run, so this false holds
            // only before the first RequestATT in the process.
            Assert.False(facade.IsAttAccepted());

            var att = await facade.RequestATT();

            Assert.True(att.isAccepted);
            Assert.True(facade.IsAttAccepted());
        }

        [Fact]
        public void EventTrackReportsTypeNameAndContent()
        {
            Host.SignedOut().EventTrack((int)GATrackType.GA_GAME, "fish_caught", "{\"size\":3}");

            // GA_GAME is passed as 4, and the content goes through unchanged as one argument.
            Assert.Equal("GAReportParams(4, fish_caught, {\"size\":3})", SdkStub.Calls[^1]);
        }

        [Fact]
        public void ReviewAndServerUrlsReachTheSdk()
        {
            Host.SignedOut();

            AppRequestReview.RequestReview("https://review.example/angler");
            Assert.Equal("RequestReview(https://review.example/angler)", SdkStub.Calls[^1]);
            UnityBridgeFunc.UnityResetServerUrl("https://sdk-test.example");
            Assert.Equal("UnityResetServerUrl(https://sdk-test.example)", SdkStub.Calls[^1]);
        }
    }
}
