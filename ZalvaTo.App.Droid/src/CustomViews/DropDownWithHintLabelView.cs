/*
 * Base class for a spinner with a caption label, driven by a DropDownViewModel. SetupControls
 * fills the adapter with the view model's formatted items and starts the spinner on the last item.
 * The caption and the spinner are shown only when the view model has multiple items. A pick in the
 * spinner is written back to SelectedIndex, touching the spinner calls the view model's
 * OnViewValues, and dismissing the error alert returns accessibility focus to the spinner.
 */
using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Adapters;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.App.Droid.CustomViews
{
    public abstract class DropDownWithHintLabelView<T> : BaseLinearLayout<DropDownViewModel<T>>,
        AdapterView.IOnItemSelectedListener, View.IOnTouchListener
    {
        private readonly DropDownWithHintLabelAdapter<DropDownItem<T>> ArrayAdapter;

        private Spinner _dropDown;
        private Caption2TextView _chooseType;
        
        /// <summary>
        /// Unlike the two-argument constructor, this one neither creates ArrayAdapter nor inflates
        /// the layout.
        /// </summary>
        protected DropDownWithHintLabelView(Context context) : base(context, null)
        {
        }

        protected DropDownWithHintLabelView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // ArrayAdapter is readonly, so it can only be assigned in a constructor. The layout is
            // then inflated with this view as its parent.
            ArrayAdapter = new DropDownWithHintLabelAdapter<DropDownItem<T>>(context, Resource.Layout.row_simple_blue);
            LayoutInflater.From(context).Inflate(Resource.Layout.view_drop_down_with_hint_label, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _chooseType, Resource.Id.chooseType);
            view.FindView(ref _dropDown, Resource.Id.view_drop_down);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._chooseType.Text);
            // Both the spinner and the caption become Gone when HasMultipleItems is false.
            this.OneWayBind(ViewModel, vm => vm.HasMultipleItems, v => v._dropDown.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasMultipleItems, v => v._chooseType.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.DropDownAccessibilityText, v => v._dropDown.ContentDescription);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            ArrayAdapter.SetDropDownViewResource(Resource.Layout.list_item_dropdown_selected);
            ArrayAdapter.Clear();
            ArrayAdapter.AddAll(ViewModel.FormattedItems);
            _dropDown.Adapter = ArrayAdapter;
            // The spinner starts on the last item. With an empty list this passes -1.
            _dropDown.SetSelection(ViewModel.FormattedItems.Count - 1);
            _dropDown.OnItemSelectedListener = this;
            _dropDown.SetOnTouchListener(this);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Focus returns to the spinner after the error alert closes.
            ViewModel.OnDropDownErrorAlertModalDismissed = () => AccessibilityUtil.Focus(_dropDown, true, 2000);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The caption is skipped by accessibility services. The spinner's content description,
            // bound from DropDownAccessibilityText, carries the announced text.
            _chooseType.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // A position is written back only when it differs from SelectedIndex, so repeated
            // callbacks for the same position do nothing.
            if (ViewModel.SelectedIndex != position)
            {
                ViewModel.SelectedIndex = position;
                AccessibilityUtil.Focus(_dropDown, true, 2000);
                // The spinner is set from SelectedIndex rather than from position, so it matches
                // whatever value the view model holds after the assignment.
                _dropDown.SetSelection(ViewModel.SelectedIndex);
            }
        }

        public void OnNothingSelected(AdapterView parent)
        {
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (v == _dropDown && e.Action == MotionEventActions.Down)
            {
                // This fires only on touch down, and does nothing when there is no view model or
                // no handler.
                ViewModel?.OnViewValues?.Invoke();
            }

            // Returning false leaves the event unconsumed, so the spinner still handles the touch
            // itself.
            return false;
        }
    }
}
