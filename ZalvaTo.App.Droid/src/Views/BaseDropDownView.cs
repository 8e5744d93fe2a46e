/*
 * Shows a titled spinner driven by a DropDownViewModel. The constructor creates the adapter and
 * inflates the layout into this view. The overridden hooks then find the label and spinner, bind
 * the title, visibility and accessibility text, and fill the adapter from FormattedItems. A
 * spinner selection writes back to SelectedIndex. A touch-down on the spinner invokes
 * OnViewValues.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using System.Reactive.Linq;
using static Android.Resource;

namespace ZalvaTo.App.Droid.Views
{
    public abstract class BaseDropDownView<T> : BaseLinearLayout<DropDownViewModel<T>>, AdapterView.IOnItemSelectedListener, View.IOnTouchListener
    {
        /// <summary>
        /// Readonly, so it is assigned only in the constructor. It holds no items until
        /// SetupControls fills it.
        /// </summary>
        private readonly ArrayAdapter<DropDownItem<T>> ArrayAdapter;
        private Spinner _dropDown;
        private Caption2TextView _chooseType;

        public BaseDropDownView(Android.Content.Context context) : this(context, null) { }

        public BaseDropDownView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ArrayAdapter = new ArrayAdapter<DropDownItem<T>>(context, Resource.Layout.SimpleSpinnerItem);

            var islListView = LayoutInflater.From(context);
            // Passing this as the root attaches the inflated views as children of this layout,
            // where FindViews later looks them up.
            islListView.Inflate(Resource.Layout.CategoryDropdownView, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _chooseType, Resource.Id.choose_type);
            view.FindView(ref _dropDown, Resource.Id.drop_down);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._chooseType.Text);
            // The label and the spinner use the same source and converter, so they show or hide
            // together.
            this.OneWayBind(ViewModel, vm => vm.HasMultipleItems, v => v._chooseType.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasMultipleItems, v => v._dropDown.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.DropDownAccessibilityText, v => v._dropDown.ContentDescription);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            ArrayAdapter.SetDropDownViewResource(Resource.Layout.AlbetoDropDownItem);
            // Clearing first means that if this runs again, the item list is replaced rather than
            // appended to.
            ArrayAdapter.Clear();
            ArrayAdapter.AddAll(ViewModel.FormattedItems);

            _dropDown.Adapter = ArrayAdapter;
            // Starts the spinner at the view model's index. OnItemSelected ignores a callback for
            // a position that equals SelectedIndex.
            _dropDown.SetSelection(ViewModel.SelectedIndex);
            _dropDown.OnItemSelectedListener = this;

            _dropDown.SetOnTouchListener(this);
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            _chooseType.SetThemeBasedTextColorType(Lib.Core.Enums.TextColorType.Grey);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // After the error alert is dismissed, accessibility focus goes back to the spinner,
            // using the same call as after a selection.
            ViewModel.OnDropDownErrorAlertModalDismissed = () => AccessibilityUtil.Focus(_dropDown, true, 2000);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The label is hidden from accessibility services. The spinner carries the bound
            // DropDownAccessibilityText instead.
            _chooseType.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // A callback for the position already held changes nothing. Only a real change updates
            // the model, moves focus and reapplies the selection.
            if (ViewModel.SelectedIndex != position)
            {
                ViewModel.SelectedIndex = position;

                AccessibilityUtil.Focus(_dropDown, true, 2000);
                _dropDown.SetSelection(ViewModel.SelectedIndex);
            }
        }

        public void OnNothingSelected(AdapterView parent) { }

        /// <summary>
        /// Always returns false, so the touch is not consumed and the spinner still handles it and
        /// opens its list.
        /// </summary>
        public bool OnTouch(View? v, MotionEvent? e)
        {
            if (v == _dropDown && e != null &&
                e.Action == MotionEventActions.Down)
            {
                ViewModel?.OnViewValues?.Invoke();
            }

            return false;
        }
    }
}
