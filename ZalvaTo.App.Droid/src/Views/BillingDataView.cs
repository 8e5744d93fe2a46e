/*
 * Lays out a billing section: a title bound to the view model's DataText and a container of
 * expandable rows built from the view model's line items. SetupControls creates one ExpandableView
 * per line-item key whose type is exactly ExpandableViewModel, and it places full-width dividers
 * between items. SetupActions hands the view model a callback. When the view model invokes it with
 * a key and its details view model, the matching row is cleared and refilled with a
 * BillingDataDetailsView.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class BillingDataView : BaseLinearLayout<BillingDataViewModel>
    {
        private Title2TextView _dataLabel;
        private LinearLayout _billingDataContainer;

        public BillingDataView(Context context) : this(context, null)
        {
        }

        public BillingDataView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.billing_data_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _dataLabel, Resource.Id.billing_data_view_data_title);
            view.FindView(ref _billingDataContainer, Resource.Id.billing_data_view_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.DataText, v => v._dataLabel.Text);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Assigning rather than adding means this view replaces any handler set earlier, and
            // the view model can then push details into rows.
            ViewModel.OnDisplayExpandableViewModel = OnDisplayExpandableViewModel;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            _dataLabel.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The line items are copied into a list so that Last can be taken and the items
            // iterated. A null or empty collection leaves the container without rows.
            var lineItemsDictionary = ViewModel.LineItemsDictionary?.ToList();
            if (lineItemsDictionary == null || lineItemsDictionary.Count == 0)
            {
                return;
            }
           
            // A divider goes after every item except the one whose key is the last key. Three
            // items therefore give two dividers. Items that are not rendered as rows still get a
            // divider.
            var lastElement = lineItemsDictionary.Last().Key;
            foreach (var keyValuePair in lineItemsDictionary)
            {
                var viewModel = keyValuePair.Key;
                // This checks for an exact type match, so a subclass of ExpandableViewModel gets
                // no row.
                if (viewModel.GetType() == typeof(ExpandableViewModel))
                {
                    var expandableView = new ExpandableView(Context) 
                                                { ViewModel = viewModel };
                    _billingDataContainer.AddView(expandableView);
                }

                if (keyValuePair.Key != lastElement)
                {
                    _billingDataContainer.AddDivider(Context, DividerType.FullDivider);
                }
            }
        }

        private void OnDisplayExpandableViewModel(KeyValuePair<ExpandableViewModel, BillingDataDetailsViewModel> keyValuePair)
        {
            // The scan covers every child, dividers included, so each child is type-checked before
            // the cast.
            for (var i = 0; i < _billingDataContainer.ChildCount; i++)
            {
                
                if (_billingDataContainer.GetChildAt(i).GetType() == typeof(ExpandableView))
                {
                    var expandableView = _billingDataContainer.GetChildAt(i) as ExpandableView;

                    if (expandableView.ViewModel == keyValuePair.Key)
                    {
                        // Old content is cleared first, so repeated calls don't stack details. A
                        // null details model leaves the row empty.
                        expandableView.ClearElements();

                        // fail gracefully
                        if (keyValuePair.Value != null)
                        {
                            var billingDataDetailsView = new BillingDataDetailsView(Context) 
                                                            { ViewModel = keyValuePair.Value };

                            expandableView.AddElement(billingDataDetailsView);
                        }
                    }
                }
            }
        }

    }
}
