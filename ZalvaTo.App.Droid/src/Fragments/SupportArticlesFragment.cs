/*
 * Screen listing the support articles of one SupportCategory. NewInstance stores the category in
 * the fragment's argument bundle under "_category", and RetrieveArguments reads it back under the
 * same key. CreateViewModel passes that field to SupportArticlesViewModel, so the arguments must
 * be read before the view model is created or the view model gets a null category. SetupControls
 * then fills the list layout from the view model's article view models.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using Serilog;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class SupportArticlesFragment : BaseFragment<SupportArticlesViewModel>
    {
        private SupportCategory _category;

        private LinearLayout _articlestList;

        public static SupportArticlesFragment NewInstance(SupportCategory category)
        {
            // The key string must match the one used in RetrieveArguments, or the category comes
            // back missing.
            var bundle = new Bundle().PutArg("_category", category);

            return new SupportArticlesFragment
            {
                Arguments = bundle
            };
        }

        protected override int FragmentLayout => Resource.Layout.FragmentSupportArticles;

        protected override bool DisplaysUpArrow => true;

        protected override void RetrieveArguments()
        {
            _category = Arguments.GetArg<SupportCategory>("_category");
        }

        protected override SupportArticlesViewModel CreateViewModel()
        {
            return new SupportArticlesViewModel(_category);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _articlestList, Resource.Id.listLayout_Support_Articles);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            // The list is filled here from ViewModel.ArticleViewModels, which needs both
            // _articlestList from FindViews and an existing view model.
            _articlestList.BuildArticleList(Activity, ViewModel.ArticleViewModels, this, this);
        }

    }
}
