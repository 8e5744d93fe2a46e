/*
 * Shows a no-results message and a recommendation heading from the view model. It fills a list
 * with recommended articles once the view model hands over an article datasource.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class SupportNoResultsView : BaseLinearLayout<SupportNoResultsViewModel>
    {
        BodyTextView _noResults;
        Title2TextView _recommendedForYou;
        LinearLayout _recommendedForYouList;

        public SupportNoResultsView(Context context) : this(context, null)
        {
        }

        public SupportNoResultsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.Support_No_Results_View, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // The lookups go through this rather than the view parameter; the constructor inflated
            // the layout into this view, so its children are reachable here.
            this.FindView(ref _noResults, Resource.Id.noResultsLabel);
            this.FindView(ref _recommendedForYou, Resource.Id.recommendedForYouLabel);
            this.FindView(ref _recommendedForYouList, Resource.Id.recommendedForYouList);            
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // Bind is ReactiveUI's two-way binding, unlike the OneWayBind calls in the sibling
            // views.
            this.Bind(ViewModel, vm => vm.NoResultsText, v => v._noResults.Text);
            this.Bind(ViewModel, vm => vm.RecommendedForYouText, v => v._recommendedForYou.Text);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // The recommended list stays empty until the view model invokes this callback;
            // assigning it replaces any earlier handler.
            ViewModel.OnArticleDatasourceCreated = OnArticleDatasourceCreated;
        }

        private void OnArticleDatasourceCreated(SupportArticleDatasource datasource)
        {
            // Builds the list from the datasource's article view models and passes along the view
            // model's web and alert handlers.
            _recommendedForYouList.BuildArticleList(Context, datasource.SupportArticleViewModels, ViewModel.WebHandler, ViewModel.AlertHandler);
        }
    }
}
