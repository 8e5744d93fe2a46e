/*
 * Checks the country search for international rates, and the order and shipping screens.
 * OpenCountrySearch signs in and walks from the first line to the country search. The search tests
 * type queries, check which countries remain and open one for its rates. The order test opens an
 * order from billing's past orders, then opens its tracking from the activity tab.
 */
using Xunit;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// International rates by country search, and orders with their shipping, on the phone's host.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class RatesAndOrdersTests
    {
        static void OpenCountrySearch()
        {
            AppFixture.SignIn("alex");
            Host.Run("tap \"Alex\"");
            Host.Run("tap \"Account line view international services\"");
            Host.Run("tap searchCountriesButton");
        }

        [Fact]
        public void ASearchShowsOnlyTheMatchingCountriesAndOneOpensWithItsRates()
        {
            OpenCountrySearch();
            // The query matches part of a name: "ger" keeps Germany and must drop France.
            var screen = Host.Run("type countriesSearchView ger");
            Assert.Contains("\"Germany\"", screen);
            Assert.DoesNotContain("\"France\"", screen);

            screen = Host.Run("tap \"Germany\"");
            Assert.StartsWith("== InternationalRatesActivity", screen);
            Assert.Contains("International rates roaming info Germany", screen);
            Assert.Contains("\"0.25\"", screen);
        }

        [Fact]
        public void ASearchWithNoMatchShowsTheEmptyState()
        {
            OpenCountrySearch();
            var screen = Host.Run("type countriesSearchView zzz");
            Assert.Contains("\"Countries no results zzz\"", screen);
            // No country cells remain when nothing matches.
            Assert.DoesNotContain("country_cell_title", screen);
        }

        [Fact]
        public void AnOrderShowsItsItemsTotalAndShippingEvents()
        {
            AppFixture.SignIn("alex");
            Host.Run("tab 1");
            Host.Run("tap \"Nav title view past orders\"");
            var screen = Host.Run("tap \"Order #O-1002\"");
            Assert.Contains("\"USB-C charger\"", screen);
            Assert.Contains("\"$3.50\"", screen);
            Assert.Contains("\"$63.47\"", screen);
            Assert.Contains("statusLabel Caption2TextView \"Orders shipping status label Order shipping status in transit\"", screen);

            // Two backs leave the order and the past-orders list before tab 0 is opened.
            Host.Run("back");
            Host.Run("back");
            Host.Run("tab 0");
            screen = Host.Run("tap tracking_info_navigation");
            Assert.Contains("\"OrderO-1003\"", screen);
            // Counts the multipleOrdersOrderNumberText labels up to O-1002's quoted number, its
            // own label included, which gives its 1-based position; as the second order listed,
            // two labels precede it and n is 2.
            var n = screen.Substring(0, screen.IndexOf("\"OrderO-1002\"")).Split("multipleOrdersOrderNumberText").Length - 1;
            screen = Host.Run("tap multipleOrdersViewTrackingInfoSEV:" + n);
            Assert.StartsWith("== ShippingDetailsActivity", screen);
            Assert.Contains("\"Arrived at facility\"", screen);
            Assert.Contains("\"1Z999AA10123456785\"", screen);
        }
    }
}
