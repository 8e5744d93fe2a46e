/*
 * Shows current usage: a nested CurrentBillView, a data-usage title and description, and a
 * container of plan rows built from the view model's Lines. Bindings are one-way from
 * CurrentUsageViewModel. SetupControls builds one row view per key of Lines, and SetupActions
 * registers a callback through which the view model sends a list of line overviews for one
 * expandable row. The callback finds the matching ExpandableView among the container's children by
 * view model reference and refills it.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class CurrentUsageView : BaseLinearLayout<CurrentUsageViewModel>
    {
        private CurrentBillView _currentBillView;
        private Title2TextView _dataUsageTitle;
        private BodyTextView _dataUsageDescription;
        private LinearLayout _plansDTOLines;

        public CurrentUsageView(Context context) : this(context, null)
        {
        }

        public CurrentUsageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(context, Resource.Layout.Views_CurrentUsageView, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _plansDTOLines, Resource.Id.planUsage_planDTOLines);
            view.FindView(ref _currentBillView, Resource.Id.currentUsageView_currentBillView);
            view.FindView(ref _dataUsageTitle, Resource.Id.currentUsageView_dataUsageTitle);
            view.FindView(ref _dataUsageDescription, Resource.Id.currentUsageView_dataUsageDescription);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.CurrentBillViewModel, v => v._currentBillView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.DataUsageTitle, v => v._dataUsageTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.DataUsageDescription, v => v._dataUsageDescription.Text);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            _plansDTOLines.ClearSubViews();
            // Rows follow the enumeration order of Lines, and only the keys are used here; the
            // line lists in the values are rendered only through OnDisplayExpandableViewModel.
            foreach (var keyValuePair in ViewModel.Lines)
            {
                // An ExpandableViewModel key gets an ExpandableView; any other key must be a
                // SingleElementViewModel, or the cast throws.
                _plansDTOLines.AddView(keyValuePair.Key is ExpandableViewModel expandableViewModel
                    ? new ExpandableView(Context) { ViewModel = expandableViewModel }
                    : new SingleElementView(Context) { ViewModel = (SingleElementViewModel)keyValuePair.Key });
            }
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // The view model holds this delegate, so it can ask the view to fill an expandable row
            // whenever it has the lines for it.
            ViewModel.OnDisplayExpandableViewModel = OnDisplayExpandableViewModel;
        }

        private void OnDisplayExpandableViewModel(KeyValuePair<BaseViewModel, List<LineOverviewViewModel>> keyValuePair)
        {
            // Exact type comparison: only a key whose runtime type is PlanExpandableViewModel is
            // handled, and any other key is ignored.
            if(keyValuePair.Key.GetType() == typeof(PlanExpandableViewModel))
            {
                var viewModel = keyValuePair.Key as ExpandableViewModel;
                
                for (int i = 0; i < _plansDTOLines.ChildCount; i++)
                {
                    // Only children whose exact type is ExpandableView are checked, so
                    // single-element rows are skipped.
                    if (_plansDTOLines.GetChildAt(i).GetType() == typeof(ExpandableView))
                    {
                        var expandableView = _plansDTOLines.GetChildAt(i) as ExpandableView;
                        // Reference comparison picks the row built for this same view model in
                        // SetupControls.
                        if (expandableView.ViewModel == viewModel)
                        {
                            // Clearing first replaces the row's elements, so calling again with a
                            // new list leaves no earlier lines behind.
                            expandableView.ClearElements();
                            foreach (var lineOverviewViewModel in keyValuePair.Value)
                            {
                                var lineOverviewView = new LineOverviewView(Context) {ViewModel = lineOverviewViewModel};
                                expandableView.AddElement(lineOverviewView);
                            }
                        }
                    }
                }
            }
        }
    }
}
