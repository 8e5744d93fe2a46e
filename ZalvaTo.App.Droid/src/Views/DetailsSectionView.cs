/*
 * Shows one details section: a title bound from the view model, then one DetailsSubSectionView per
 * sub-section view model. The section inflates its layout into itself. FindViews then resolves the
 * title and the subsections container by id. The sub-section list is read when SetupControls runs
 * and is not bound, so later changes to it appear only if the children are built again.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System.Collections.Generic;

namespace ZalvaTo.App.Droid.Views
{
    public class DetailsSectionView : BaseLinearLayout<DetailsSectionViewModel>
    {
        LinearLayout _subSectionsView;
        Title1TextView _title;

        public DetailsSectionView(Context context) : this(context, null)
        {
        }

        public DetailsSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the layout's views as children of the section,
            // which is where FindViews looks them up.
            Inflate(context, Resource.Layout.details_section, this);
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);
            view.FindView(ref _subSectionsView, Resource.Id.subsections);
            view.FindView(ref _title, Resource.Id.title);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._title.Text);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            BuildSubSections(_subSectionsView, ViewModel.SubSections);
        }

        private void BuildSubSections(LinearLayout linearLayout, List<DetailsSubSectionViewModel> viewModels)
        {
            // A null list returns before the container is cleared, so any children it already has
            // stay in place.
            if (viewModels == null)
            {
                return;
            }

            linearLayout.ClearSubViews();

            foreach(var viewModel in viewModels)
            {
                // Each child gets its view model through the initializer and shares the section's
                // Context.
                var view = new DetailsSubSectionView(Context)
                {
                    ViewModel = viewModel
                };
                linearLayout.AddView(view);
            }
        }
    }
}
