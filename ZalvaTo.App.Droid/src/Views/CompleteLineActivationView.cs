/*
 * Shows the completion screen for a line activation: an image, the line name, an optional line
 * number, a description and an OK button, all bound one way from a
 * CompletedLineActivationViewModel. The constructor inflates the layout. FindViews resolves the
 * children, SetupBindings binds them, and SetupActions hooks the view model's OK callback. An OK
 * press then reaches OkButtonAction along with whether more devices remain to activate.
 */
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;

namespace ZalvaTo.App.Droid.Views
{
    public class CompleteLineActivationView : BaseLinearLayout<CompletedLineActivationViewModel>
    {
        private ImageView _imageView;
        private View _dividerLineView;
        private CardView _cardView;
        private BodyTextView _lineName;
        private Title3TextView _lineNumber;
        private BodyTextView _description;
        private SMAPrimaryButton _okbutton;

        /// <summary>
        /// Only outside code can set this; if it is null, an OK press does nothing further in this
        /// view.
        /// </summary>
        public Action<bool> OkButtonAction
        {
            private get;
            set;
        }

        public CompleteLineActivationView(Context context) : this(context, null) { }

        public CompleteLineActivationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.CompleteLineActivationView, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _imageView, Resource.Id.imageView);
            view.FindView(ref _dividerLineView, Resource.Id.dividerLineView);
            view.FindView(ref _cardView, Resource.Id.cardView);
            view.FindView(ref _lineName, Resource.Id.lineName);
            view.FindView(ref _lineNumber, Resource.Id.lineNumber);
            view.FindView(ref _description, Resource.Id.description);
            view.FindView(ref _okbutton, Resource.Id.okbutton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.ImageUrl, v => v._imageView, Context, new StringToImageConverter(_imageView, false));
            this.OneWayBind(ViewModel, vm => vm.LineName, v => v._lineName.Text);
            this.OneWayBind(ViewModel, vm => vm.LineNumber, v => v._lineNumber.Text);
            // HasLineNumber sets visibility through IsVisibleConverter, so the number can be
            // hidden while its text binding stays in place.
            this.OneWayBind(ViewModel, vm => vm.HasLineNumber, v => v._lineNumber.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._description.Text);
            this.OneWayBind(ViewModel, vm => vm.OkButtonText, v => v._okbutton.Text);
            // The OK button runs OkButtonCommand, and the binding also follows the command's
            // can-execute state.
            this.BindCommand(ViewModel, vm => vm.OkButtonCommand, v => v._okbutton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // ViewModel must already be set when this runs; the view model invokes this callback,
            // which forwards to OkButtonAction.
            ViewModel.OnOkButtonPressed = OkButtonPressed;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Passing null removes any custom accessibility delegate from the line number label.
            _lineNumber.SetAccessibilityDelegate(null);
        }

        private void OkButtonPressed()
        {
            OkButtonAction?.Invoke(ViewModel.HasMoreDevicesToActivate);
        }
    }
}
