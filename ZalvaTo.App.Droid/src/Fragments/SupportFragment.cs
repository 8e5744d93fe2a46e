/*
 * Main support screen, showing recommended articles, support categories, a contact-us block, an
 * in-app feedback prompt and a chat view. Headings, messages and child view models flow one-way
 * from SupportViewModel through bindings. The two lists are not bound; they are built by callbacks
 * the view model invokes once their data sources exist. Other callbacks set in SetupActions turn
 * category and feedback choices into activity launches, and the options menu adds a search entry
 * unless the page is under maintenance.
 */
using Android.Views;
using Android.Widget;
using ReactiveUI;
using Serilog;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.App.Droid.Activities;

namespace ZalvaTo.App.Droid.Fragments
{
    public class SupportFragment : BaseFragment<SupportViewModel>
    {
        private Title2TextView _recommendedForYouText;
        private Title2TextView _supportArticlesText;

        private SupportContactUsView _contactUsView;

        private LinearLayout _recommendedForYouList;
        private LinearLayout _supportArticlesList;

        private LinearLayout _inAppCustomerFeedbackContainer;
        private Title2TextView _inAppCustomerFeedbackTitle;
        private BodyTextView _inAppCustomerFeedbackMessage;
        private SingleElementView _shareFeedbackSingleElementView;

        private SELRANIAChatView _selraNiaChatView;

        public static SupportFragment NewInstance()
        {
            return new SupportFragment();
        }

        protected override int FragmentLayout => Resource.Layout.FragmentSupport;

        /// <summary>
        /// Gives the base class the id of the swipe-refresh layout inside FragmentSupport.
        /// </summary>
        protected override int SwipeRefreshLayoutResourceId => Resource.Id.swipeRefreshLayout_Support;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _recommendedForYouText, Resource.Id.textView_Support_RecommendedForYou);
            view.FindView(ref _supportArticlesText, Resource.Id.textView_Support_SupportArticles);
            view.FindView(ref _recommendedForYouList, Resource.Id.listLayout_Support_RecommendedForYou);
            view.FindView(ref _supportArticlesList, Resource.Id.listLayout_Support_Articles);
            view.FindView(ref _contactUsView, Resource.Id.view_Support_ContactUs);
            view.FindView(ref _inAppCustomerFeedbackContainer, Resource.Id.container_Support_InAppCustomerFeedback);

            view.FindView(ref _inAppCustomerFeedbackTitle, Resource.Id.textView_Support_InAppCustomerFeedbackTitle);
            view.FindView(ref _inAppCustomerFeedbackMessage, Resource.Id.textView_Support_InAppCustomerFeedbackMessage);
            view.FindView(ref _shareFeedbackSingleElementView, Resource.Id.view_Support_ShareFeedback);

            view.FindView(ref _selraNiaChatView, Resource.Id.SelraNiaChatView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.RecommendedHeading, v => v._recommendedForYouText.Text);
            this.OneWayBind(ViewModel, vm => vm.SupportHeading, v => v._supportArticlesText.Text);

            // Passes a child view model rather than text, so the contact-us view renders from that
            // view model.
            this.OneWayBind(ViewModel, vm => vm.ContactUsViewModel, v => v._contactUsView.ViewModel);

            this.OneWayBind(ViewModel, vm => vm.InAppCustomerFeedbackTitle, v => v._inAppCustomerFeedbackTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.InAppCustomerFeedbackMessage, v => v._inAppCustomerFeedbackMessage.Text);
            // The share-feedback element gets its own view model, like the contact-us view.
            this.OneWayBind(ViewModel, vm => vm.InAppCustomerFeedbackViewModel, v => v._shareFeedbackSingleElementView.ViewModel);

            this.OneWayBind(ViewModel, vm => vm.SelraniaViewModel, v => v._selraNiaChatView.ViewModel);
            // HasSelraNiaFeature is turned into a visibility value by IsVisibleConverter.
            this.OneWayBind(ViewModel, vm => vm.HasSelraNiaFeature, v => v._selraNiaChatView.Visibility, null, new IsVisibleConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // These are plain delegate assignments, so each replaces any handler the view model
            // already held; only one receiver per callback is kept.
            ViewModel.OnCategorySelected = OnCategorySelected;
            ViewModel.OnShareFeedbackSelected = OnShareFeedbackSelected;
            // The recommended list stays empty until the view model reports this data source; each
            // call builds the list from that data source's article view models.
            ViewModel.OnArticleDatasourceCreated = datasource =>
            {
                _recommendedForYouList.BuildArticleList(Activity, datasource.SupportArticleViewModels, this, this);
            };
            // Categories go into the support articles layout, built from the category data
            // source's view models.
            ViewModel.OnCategoryDatasourceCreated = datasource =>
            {
                _supportArticlesList.BuildCategoriesList(Activity, datasource.SupportCategoryViewModels);
            };
        }

        /// <summary>
        /// Tracks the selection by name before navigating. A category with at least one subcategory
        /// opens the subcategory screen; an empty or null SubCategories opens the article list
        /// directly. For example, Count 3 gives 3 &gt; 0 and the subcategory screen, while null
        /// makes the lifted comparison false and leads to the else branch.
        /// </summary>
        private void OnCategorySelected(SupportCategory category)
        {
            ViewModel.TrackSelectedCategory(category.Name);

            if (category.SubCategories?.Count > 0)
            {
                var intent = SupportSubCategoriesActivity.NewIntent(Activity, category);
                StartActivity(intent);
            }
            else
            {
                var intent = SupportArticlesActivity.NewIntent(Activity, category);
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Opens the customer feedback form; unlike category selection, nothing is tracked first.
        /// </summary>
        private void OnShareFeedbackSelected()
        {
            var intent = CustomerFeedbackFormActivity.NewIntent(Activity);
            StartActivity(intent);
        }

        /// <summary>
        /// IsPageUnderMaintenance is read when the menu is created, so the search entry reflects
        /// the state at that moment.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            if (!ViewModel.IsPageUnderMaintenance)
            {
                inflater.Inflate(Resource.Menu.SupportMenu, menu);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The maintenance check is repeated here for the click; any other item, or any click
            // while under maintenance, falls through to the base handler, and returning true marks
            // the search click as handled.
            if (!ViewModel.IsPageUnderMaintenance && item.ItemId == Resource.Id.supportSearch)
            {
                ViewModel.TrackSupportSearchStarted();
                // Search opens with the slide animation, unlike the other launches in this
                // fragment, which use StartActivity.
                StartActivityWithSlideAnimation(SupportSearchActivity.NewIntent(Activity));
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
