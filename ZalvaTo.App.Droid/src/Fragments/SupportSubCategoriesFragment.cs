/*
 * Lists the subcategories of one support category. When one is chosen, it opens either a further
 * subcategory screen or the article screen for it. The category travels in the fragment's
 * arguments and must be read back before the ViewModel is created, because the ViewModel receives
 * it together with the selection callback.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
	public class SupportSubCategoriesFragment : BaseFragment<SupportSubCategoriesViewModel>
	{
		SupportCategory _category;
		LinearLayout _subCategoriesList;

		public static SupportSubCategoriesFragment NewInstance(SupportCategory category) {
			// Stored under the key "_category", the same key RetrieveArguments reads back.
			var bundle = new Bundle().PutArg(nameof(_category), category);
			return new SupportSubCategoriesFragment { Arguments = bundle };
		}

		protected override int FragmentLayout => Resource.Layout.Fragment_Support_SubCategories;
		protected override bool DisplaysUpArrow => true;

		protected override void RetrieveArguments() {
			_category = Arguments.GetArg<SupportCategory>(nameof(_category));
		}

		protected override SupportSubCategoriesViewModel CreateViewModel() => new SupportSubCategoriesViewModel(_category, OnSubCategorySelected);

		protected override void FindViews(View view) {
			base.FindViews(view);

			view.FindView(ref _subCategoriesList, Resource.Id.list_items);
		}

		protected override void SetupControls(View view) {
			base.SetupControls(view);
			
			_subCategoriesList.BuildCategoriesList(Activity, ViewModel.SubCategoryViewModels);
		}

		void OnSubCategorySelected(SupportCategory subCategory) {
			ViewModel.TrackSelectedSubCategory(subCategory.Name);

			// If SubCategories is null or not an ICollection, this yields null, which compares as
			// false, so the article screen opens. Only a non-empty collection leads one level
			// deeper, to another instance of this screen.
			if ((subCategory.SubCategories as ICollection<SupportCategory>)?.Count > 0) {
				var intent = SupportSubCategoriesActivity.NewIntent(Activity, subCategory);
				StartActivity(intent);
			} else {
				var intent = SupportArticlesActivity.NewIntent(Activity, subCategory);
				StartActivity(intent);
			}
		}
	}
}
