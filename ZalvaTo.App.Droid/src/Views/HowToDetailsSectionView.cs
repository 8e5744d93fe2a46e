/*
 * A section of the how-to details that fills a container with one HowToSubSectionView for each
 * sub-section view model. Once FindViews has located the container, SetupControls rebuilds the
 * container's children from ViewModel.SubSections.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Widget;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Views
{
    public class HowToDetailsSectionView : BaseLinearLayout<DetailsSectionViewModel>
    {
        private LinearLayout _subSectionsView;

        public HowToDetailsSectionView(Context context) : this(context, null) {}

        public HowToDetailsSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(context, Resource.Layout.view_how_to_details_section, this);
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);
            view.FindView(ref _subSectionsView, Resource.Id.sub_sections_view);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            BuildSubSections(_subSectionsView, ViewModel.SubSections);
        }

        private void BuildSubSections(LinearLayout linearLayout, List<DetailsSubSectionViewModel> viewModels)
        {
            // A null list returns early and leaves any existing children in place. An empty list
            // clears the container and adds nothing.
            if (viewModels == null) return;
            // Clearing first means a repeated build replaces the children instead of adding a
            // second set.
            linearLayout.ClearSubViews();

            foreach (var viewModel in viewModels)
            {
                // Each child receives its view model through the initializer, which runs after its
                // constructor has inflated the layout.
                var view = new HowToSubSectionView(Context)
                {
                    ViewModel = viewModel,
                };

                linearLayout.AddView(view);
            }
        }
    }
}
