/*
 * Drives the Billing tab on the phone host and checks the statement screens against one another. A
 * value is scraped from one screen's text dump with a regex and must appear again on the screen a
 * later Host.Run command returns. The tests cover the current statement, a statement picked from
 * the monthly list, chat links to a past statement, and an account with no statements. Each test
 * first signs in through AppFixture.SignIn.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Current and past statements from the Billing tab on the phone's host.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class StatementTests
    {
        [Fact]
        public void TheCurrentStatementShowsTheBillsTotalAndThePastStatementOpens()
        {
            AppFixture.SignIn("alex");
            // Group 1 holds only the digits and dots inside the quotes, for example 52.40 without
            // a currency sign.
            var total = Regex.Match(Host.Run("tab 1"), "currentBillView_total_balance_value \\w+ \"([\\d.]+)\"").Groups[1].Value;

            var current = Host.Run("tap viewCurrentCycle");
            Assert.StartsWith("== CurrentStatementActivity", current);
            // In this interpolated string, the "$" before "{total}" is literal text, so 52.40 is
            // expected as "$52.40".
            Assert.Contains($"amountText Title2TextView \"${total}\"", current);
            Assert.Contains("payment_method_icon ImageView", current);
            Assert.Contains("\"Alex watch\"", current);
            // Each plan group's lines with their plan charges, as the seed prices them.
            Assert.Matches("\"Unlimited Lines \\(1\\)\"[^\"]+\"\\$45.00\"", current);

            // Going back returns to the Billing tab, where viewStatements can be tapped.
            Host.Run("back");
            var past = Host.Run("tap viewStatements");
            Assert.StartsWith("== HistoricStatementActivity", past);
            // The balance is captured exactly as displayed, with its formatting. Because "." does
            // not match a newline, the capture stays within the detailBalanceTxt line.
            var balance = Regex.Match(past, "detailBalanceTxt \\w+ \"(.+)\"").Groups[1].Value;
            Assert.Contains($"amountText Title2TextView \"{balance}\"", past);
        }

        [Fact]
        public void AMonthlyStatementInTheListOpensWithTheBalanceTheListShows()
        {
            AppFixture.SignIn("alex");
            Host.Run("tab 1");
            // Each match pairs a row's label with the amount on the line after it, and the last
            // row is the one used. If nothing matches, Last throws and the test fails.
            var row = Regex.Matches(Host.Run("tap \"Nav title view statements\""), "primary_label \\w+ \"(.+)\"\\s+amount_label \\w+ \"(.+)\"").Last();

            // The row is opened by its label text, and its detail balance must equal the amount
            // the list showed.
            var statement = Host.Run($"tap \"{row.Groups[1].Value}\"");
            Assert.StartsWith("== HistoricStatementActivity", statement);
            Assert.Contains($"detailBalanceTxt Title2TextView \"{row.Groups[2].Value}\"", statement);
        }

        [Fact]
        public void AChatLinkOpensThePastStatementItNamesOverTheBillingTab()
        {
            AppFixture.SignIn("alex");
            Host.Run("tab 2");
            // The chat is opened from the Support tab first, so the links below arrive while the
            // chat is open.
            Host.Run("tap selrania_launch_button");

            // A link on another host and scheme leaves the app on the dashboard; only the zalvato
            // link opens the statement named by statementid.
            Assert.StartsWith("== DashboardActivity", Host.Run("link https://shop.example/HistoricalStatement {\"statementid\":\"ST-1002\"}"));
            var statement = Host.Run("link zalvato://mobileapp.example/HistoricalStatement {\"statementid\":\"ST-1002\"}");
            Assert.StartsWith("== HistoricStatementActivity", statement);
            Assert.Contains("detailsTSStatusTxt Caption2TextView \"Bill statement past due\"", statement);
            // Going back from the linked statement lands on the Billing tab, not on Support where
            // the chat was opened.
            Assert.Contains("\"Nav title billing\"", Host.Run("back"));

            // A link whose query holds a parameter without "=" opens the statement its query names.
            Host.Run("tab 2");
            Host.Run("tap selrania_launch_button");
            // The trailing "chat" has no "=", yet statementid=ST-1002 is still read and the
            // statement opens.
            Assert.StartsWith("== HistoricStatementActivity", Host.Run("link zalvato://mobileapp.example/HistoricalStatement?statementid=ST-1002&chat"));
        }

        [Fact]
        public void AnAccountWithoutStatementsShowsTheUnavailableState()
        {
            // pat has no statements, so the Billing tab shows the unavailable state and offers no
            // entry to the statement list.
            AppFixture.SignIn("pat");

            var billing = Host.Run("tab 1");
            Assert.Contains("Loading error unavailable title", billing);
            Assert.DoesNotContain("Nav title view statements", billing);
        }
    }
}
