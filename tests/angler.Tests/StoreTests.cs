/*
 * Checks the store through the facade: the catalogue and payment are refused when signed out, the
 * catalogue matches the stub's products.json, and a payment stays unpaid unless a test sets
 * SdkStub.Paid.
 */
using lorsanex;
using NativeSdk;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace angler.Tests
{
    public class StoreTests
    {
        [Fact]
        public async Task GetSKUListReadsTheStoreCatalogueWhenSignedIn()
        {
            var facade = Host.SignedOut();
            var refused = await facade.GetSKUList();
            Assert.Equal(-1, refused.code);
            Assert.Equal("未登录", refused.msg);

            await facade.Login(EAccoutType.hwGuest);
            var list = await facade.GetSKUList();

            // Needs at least one product in products.json; each check below pairs a catalogue
            // field with the product property it fills.
            var catalogue = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "products.json")));
            Assert.Equal(0, list.code);
            Assert.Equal(catalogue.Count, list.products.Count);
            var first = list.products[0];
            Assert.Equal((float)catalogue[0]["price"], first.ProdPrice);
            Assert.Equal((string)catalogue[0]["productId"], first.ProdID);
            Assert.Equal((string)catalogue[0]["localizedTitle"], first.title);
            Assert.Equal((string)catalogue[0]["productIdentifier"], first.ProdKey);
            Assert.Equal((string)catalogue[0]["LocaleCurrencyCode"], first.price_currency_code);
        }

        [Fact]
        public async Task PayIsRefusedWhenSignedOutAndUnpaidByTheStore()
        {
            var facade = Host.SignedOut();
            var product = new SKUDetail { productId = "coins100", price = "0.99", title = "100 Coins" };
            Assert.Equal("-1", (await facade.Pay(product, 1, 0.99f)).code);

            await facade.Login(EAccoutType.hwGuest);
            var payment = await facade.Pay(product, 3, 0.99f);

            // The stub answers code 1 while Paid is false, so the payment fails but still carries
            // the order's count, id, product and price.
            Assert.False(payment.isSuccess);
            Assert.Equal(3, payment.count);
            Assert.False(string.IsNullOrEmpty(payment.orderId));
            Assert.Equal("coins100", payment.productId);
            Assert.Equal("0.99", payment.price);
            // Takes the arguments of the last SDK call: the sixth is the order id and the seventh
            // is Base64 JSON app info.
            var call = SdkStub.Calls[^1].TrimEnd(')').Split(", ");
            Assert.Equal(payment.orderId, call[5]);
            var appInfo = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(call[6])));
            // The sum is the unit price times the count, 0.99 × 3, compared as a float.
            Assert.Equal(0.99f * 3, (float)appInfo["sum"]);
        }

        [Fact]
        public async Task PayIsSuccessfulWhenTheStoreTakesThePayment()
        {
            var facade = Host.SignedOut();
            await facade.Login(EAccoutType.hwGuest);
            SdkStub.Paid = true;
            try
            {
                Assert.True((await facade.Pay(new SKUDetail { productId = "coins100", price = "0.99" }, 1, 0.99f)).isSuccess);
            }
            finally
            {
                // Paid is static, so it is reset even when the assertion fails; otherwise later
                // payments would succeed.
                SdkStub.Paid = false;
            }
        }
    }
}
