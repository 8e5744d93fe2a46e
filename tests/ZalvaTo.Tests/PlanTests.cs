/*
 * Opens the first line's switch-plan section and acts on plan rows. One test checks that a pending
 * switch shows and can be cancelled; the other checks that dismissing the switch modal leaves the
 * plan as it was. OpenRow finds a row by its text, and AlexPlan reads the plan directly from the
 * plan service rather than from a screen.
 */
using System.Text.RegularExpressions;
using Xunit;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Switching a line's plan from its switch-plan section on the phone.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class PlanTests
    {
        /// <summary>
        /// Counts single_element_container_view occurrences before the row's text and adds one, so
        /// with two rows above the text it taps :3. The text must be on screen; otherwise IndexOf
        /// returns -1 and Substring throws.
        /// </summary>
        static string OpenRow(string screen, string text) =>
            Host.Run("tap single_element_container_view:" + (Regex.Matches(screen.Substring(0, screen.IndexOf(text)), "single_element_container_view").Count + 1));

        static Plan AlexPlan()
        {
            Plan plan = null;
            Host.Call(async () => { var s = DependencyContainer.Get<IPlanService>(); s.InvalidateCachedPlan("1001"); plan = await s.GetPlan("1001"); });
            return plan;
        }

        [Fact]
        public void ASwitchToByTheGigIsKeptAndShownUntilItsCancelled()
        {
            AppFixture.SignIn("alex");
            OpenRow(Host.Run("tap single_element_container_view:1"), "Plan item view By the Gig");
            Host.Run("tap upgradePlan");
            var line = Host.Run("tap viewAlertPrimaryButton");

            Assert.StartsWith("== AccountLineActivity", line);
            Assert.Contains("Plan switch pending", line);

            Assert.Contains("Plan switch time frame", OpenRow(line, "Plan item view By the Gig"));
            Host.Run("tap cancelUpgradeButton");
            // Confirming the cancellation alert returns to a screen without the pending notice.
            Assert.DoesNotContain("Plan switch pending", Host.Run("tap viewAlertPrimaryButton"));
        }

        [Fact]
        public void CancellingTheSwitchModalChangesNothing()
        {
            AppFixture.SignIn("alex");
            var before = AlexPlan();
            OpenRow(Host.Run("tap single_element_container_view:1"), "Plan item view Unlimited Plus");
            Host.Run("tap upgradePlan");
            var screen = Host.Run("tap viewAlertSecondaryButton");

            Assert.StartsWith("== SwitchPlanActivity", screen);
            Assert.DoesNotContain("-- AlertDialog", screen);
            // The plan type, read again after the secondary button, must equal the type from
            // before.
            Assert.Equal(before.Type, AlexPlan().Type);
        }
    }
}
