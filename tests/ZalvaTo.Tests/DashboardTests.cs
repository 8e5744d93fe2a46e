/*
 * Checks the dashboard, line details, nickname editing and usage records by driving the app on the
 * host and matching its screen dumps. Two checks run without the host: one on a number-formatting
 * extension, and one on whether a billing view model resolved from the container can be collected.
 * The nickname test restores the server-side nickname in a finally block, so later tests in the
 * shared collection find the line under its original name.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// The dashboard's lines, a line's nickname and its usage records, through the app on the host.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class DashboardTests
    {
        [Fact]
        public void ANicknameSavedOnALineShowsOnTheDashboard()
        {
            AppFixture.SignIn("alex");
            Host.Run("tap \"Alex\"");
            Host.Run("tap edit_nickname_button");
            Host.Run("type editValidatableTextField Alex phone");
            try
            {
                Assert.Contains("nickname Title1TextView \"Alex phone\"", Host.Run("menu sma_close_light"));
                var screen = Host.Run("back");

                Assert.StartsWith("== DashboardActivity", screen);
                Assert.Contains("single_element_primary_text_view BodyTextView \"Alex phone\"", screen);
            }
            finally
            {
                Host.Call(() => DependencyContainer.Get<ILineService>().UpdateLineNickname("1001", "Alex"));
            }
        }

        [Fact]
        public void WithNoActivationToShowTheGreetingTellsOfTheOrdersOnTheirWay()
        {
            Assert.Contains("usage_overview BodyTextView \"Orders all orders shipped\"", AppFixture.SignIn("alex"));
        }

        [Fact]
        public void AnEmptyNicknameCannotBeSaved()
        {
            AppFixture.SignIn("alex");
            Host.Run("tap \"Alex\"");
            Host.Run("tap edit_nickname_button");
            // Typing with no text clears the field.
            Host.Run("type editValidatableTextField");

            // Saving with the field empty keeps the edit screen open, and going back shows the
            // nickname unchanged.
            Assert.StartsWith("== EditNickNameActivity", Host.Run("menu sma_close_light"));
            Assert.Contains("nickname Title1TextView \"Alex\"", Host.Run("back"));
        }

        [Fact]
        public void UsageRecordsOfALineOpenSwitchToTextsAndShowMore()
        {
            AppFixture.SignIn("alex");
            Host.Run("tab 1");
            Host.Run("tap \"Nav title view current cycle\"");
            Host.Run("tap \"Alex\"");

            var calls = Host.Run("tap billing_other_charges_log_button");
            Assert.Contains("[tab 0: Record log calls (on)]", calls);
            // Opened again, the records come from the session cache and keep their times.
            Host.Run("back");
            // The times are taken from the first opening; after back, the second opening must list
            // the same times in the same order.
            var times = Regex.Matches(calls, @"\d+:\d\d [AP]M ET").Select(match => match.Value).ToList();
            Assert.NotEmpty(times);
            Assert.Equal(times, Regex.Matches(Host.Run("tap billing_other_charges_log_button"), @"\d+:\d\d [AP]M ET").Select(match => match.Value));
            var texts = Host.Run("tab 1");
            Assert.Contains("[tab 1: Record log texts (on)]", texts);
            Assert.Contains("Record log show more", texts);

            var more = Host.Run("tap InformationRequestLabel");
            // Show more must add text records: the count of quoted text rows after the tap must
            // exceed the count before it, and the whole screen is passed as the failure message.
            Assert.True(Regex.Matches(more, "\"Record log text\"").Count > Regex.Matches(texts, "\"Record log text\"").Count, more);
            Assert.DoesNotContain("Record log show more", more);
        }

        [Fact]
        public void UsageAmountsAreCutToTwoDecimalsWithoutLosingAHundredth()
        {
            // The value is truncated, not rounded: 1.239 gives 1.23 where rounding would give
            // 1.24. 0.29 must stay 0.29 even though its binary double lies just below 0.29.
            Assert.Equal("0.29", 0.29.ToDoubleWithDecimalPointsWithoutRounding());
            Assert.Equal("1.23", 1.239.ToDoubleWithDecimalPointsWithoutRounding());
        }

        [Fact]
        public void AScreenNoLongerInUseIsCollectedThoughTheCacheManagerOutlivesIt()
        {
            var screen = NewScreen();
            // Collect, wait for finalizers, then collect again, so objects freed only after
            // finalizers have run are reclaimed before the weak reference is checked.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.False(screen.IsAlive);
        }

        /// <summary>
        /// NoInlining keeps the strong reference returned by the container inside this frame, so no
        /// local in the test method keeps the view model reachable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static WeakReference NewScreen() => new WeakReference(DependencyContainer.Get<BillingViewModel>());
    }
}
