/*
 * A row view that shows three text labels and a divider line from a FourElementViewModel and
 * forwards taps to the view model. Its constructor inflates the layout into the view, and
 * FindViews then picks out the child views. SetupBindings ties the view-model texts, the divider's
 * visibility and the accessibility label to those children one way. SetupActions attaches the tap
 * handler, and SetupAccessibility makes the row read as a single accessible element.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Views
{
    public class FourElementView : BaseLinearLayout<FourElementViewModel>
    {
        private BodyTextView _primaryLabel;
        private Caption2TextView _secondaryLabel;
        private BodyTextView _tertiaryLabel;
        private View _dividerLineView;

        /// <summary>
        /// Holds the handler returned by the last AddTapHandler call, which is passed back into the
        /// next call so that call can act on the handler attached before.
        /// </summary>
        private EventHandler _tapHandler;
        private bool _hasBindings;

        public FourElementView(Context context) : this(context, null) {}

        public FourElementView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root adds the layout's children directly into this view, which
            // is where FindViews looks them up.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_four_element, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _primaryLabel, Resource.Id.primaryLabel);
            view.FindView(ref _secondaryLabel, Resource.Id.secondaryLabel);
            view.FindView(ref _tertiaryLabel, Resource.Id.tertiaryLabel);
            view.FindView(ref _dividerLineView, Resource.Id.dividerLineView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The bindings follow the ViewModel property, so they are made once; a view given
            // another view model keeps them instead of adding more.
            if (_hasBindings)
            {
                return;
            }
            _hasBindings = true;

            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._primaryLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryText, v => v._secondaryLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.TertiaryText, v => v._tertiaryLabel.Text);
            // The divider's visibility comes from IsLastElement after IsGoneConverter maps the
            // flag to a Visibility value.
            this.OneWayBind(ViewModel, vm => vm.IsLastElement, v => v._dividerLineView.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabel, v => v.ContentDescription);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // With no view model set, ViewModel?.OnElementSelected yields null and that null is
            // what AddTapHandler receives.
            _tapHandler = this.AddTapHandler(ViewModel?.OnElementSelected, _tapHandler);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The row stays reachable by accessibility services while its three labels are
            // excluded. A screen reader then announces the ContentDescription bound from
            // AccessibilityLabel once, instead of each label on its own.
            ImportantForAccessibility = ImportantForAccessibility.Yes;
            _primaryLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _secondaryLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _tertiaryLabel.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
