/*
 * Exercises the Support tab on the phone host by tapping labels, typing into views and picking
 * menu items, then checking the text dump each Host.Run returns. Most tests begin with
 * OpenSupport, which signs in as alex and switches to tab 2. The survey test differs: it clears a
 * stored date before signing in, then checks the server's campaign list through IAppClient once
 * the screens have closed.
 */
using Xunit;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// The Support tab on the phone: categories, search, feedback and chat.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class SupportTests
    {
        /// <summary>
        /// Shared start for the tab tests: sign in as alex, then switch to tab 2, where Support is.
        /// </summary>
        private static void OpenSupport()
        {
            AppFixture.SignIn("alex");
            Host.Run("tab 2");
        }

        [Fact]
        public void ACategoryLeadsThroughItsSubCategoryToItsArticles()
        {
            OpenSupport();
            Assert.StartsWith("== SupportSubCategoriesActivity", Host.Run("tap \"Billing\""));

            // The article list is reached only through the sub category screen opened by the tap
            // above.
            var articles = Host.Run("tap \"Payments\"");

            Assert.StartsWith("== SupportArticlesActivity", articles);
            Assert.Contains("\"Set up AutoPay\"", articles);
        }

        [Fact]
        public void ASearchListsOnlyTheMatchingArticles()
        {
            OpenSupport();
            // The search menu item must be opened before search_view can be typed into.
            Host.Run("menu supportSearch");

            var results = Host.Run("type search_view autopay");

            Assert.Contains("\"Set up AutoPay\"", results);
            Assert.DoesNotContain("\"Activate your new phone\"", results);
        }

        [Fact]
        public void ASearchWithoutMatchesShowsTheNoResultsView()
        {
            OpenSupport();
            Host.Run("menu supportSearch");

            // The no-results label repeats the query text, so "zzzz" appears inside it.
            Assert.Contains("noResultsLabel BodyTextView \"Support no results zzzz\"", Host.Run("type search_view zzzz"));
        }

        [Fact]
        public void SentFeedbackIsThankedAndTheFormCloses()
        {
            OpenSupport();
            Host.Run("tap \"In app customer feedback share feedback\"");
            Host.Run("type feedback_multiline_text_field The app is quick");

            // Closing the form through the menu sends the feedback and raises the thank-you alert;
            // its OK returns to the dashboard.
            Assert.Contains("Alert in app feedback message", Host.Run("menu sma_close_light"));
            Assert.StartsWith("== DashboardActivity", Host.Run("tap \"Alert ok\""));
        }

        [Fact]
        public void ASurveyAnswerIsRecordedAndTheSurveyCloses()
        {
            // alex's survey campaign is open; the survey shows once a day, so the day's sighting is forgotten first.
            DependencyContainer.Get<ILocalStorageManager>().PutString("LastSeenCsatDate", "");
            // With closeSurvey set to false, sign-in ends on CsatActivity instead of being
            // dismissed on the way to the dashboard.
            Assert.StartsWith("== CsatActivity", AppFixture.SignIn("alex", closeSurvey: false));

            Host.Run("tap SelectableViewRadioButton:5");
            Assert.Contains("Alert in app feedback message", Host.Run("menu sma_close_light"));
            Assert.StartsWith("== DashboardActivity", Host.Run("tap \"Alert ok\""));

            CampaignsDTO campaigns = null;
            // The lambda assigns campaigns, which is read only after Host.Call returns.
            Host.Call(async () => campaigns = await DependencyContainer.Get<IAppClient>().GetCampaigns());
            // Answering the survey must remove the CSAT campaign from the list the server now
            // returns.
            Assert.DoesNotContain(campaigns.Campaigns, c => c.CampaignId == CampaignType.CSAT);
        }

        [Fact]
        public void ChatOpensForTheSignedInUser()
        {
            OpenSupport();

            // Launching the chat adds a message line to the dump naming the signed-in user.
            Assert.Contains("[message] Chat opened for user", Host.Run("tap selrania_launch_button"));
        }
    }
}
