using System.Collections.Generic;
using EvneRex;
using Xunit;
using ZalreLia.IAPPlugin;

namespace Tests
{
    public class RGBillingClientTests
    {
        [Fact]
        public void QuerySKUDetails_NullDictionary_AnswersNull()
        {
            var details = new List<SKUDetails>();
            RGBillingClient.onSKUQueryComplete = list => details = list;

            RGBillingClient.QuerySKUDetails((Dictionary<string, RGPurchaseType>)null);

            Assert.Null(details);
        }
    }
}
