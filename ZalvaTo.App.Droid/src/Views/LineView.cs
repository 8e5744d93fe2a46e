/*
 * Shows one line's nickname, number, status, usage and update-latency message, kept in step with a
 * LineViewModel through ReactiveUI. The constructor inflates the line_view layout into this
 * LinearLayout. The FindViews override stores the children in fields, and the other overrides use
 * those fields. SetupBindings copies view model values onto the views. SetupActions hands the view
 * model callbacks for opening the nickname editor and restoring focus afterwards. Each override
 * calls its base implementation first.
 */
using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Button = Android.Widget.Button;
using Object = Java.Lang.Object;

namespace ZalvaTo.App.Droid.Views
{
    public class LineView : BaseLinearLayout<LineViewModel>
    {
        private Title1TextView _nickname;
        private BodyTextView _lineNumber;
        private BodyTextView _lineStatus;
        private LinearLayout _nicknameAndNumberContainer;
        private UsageSoFarView _usageSoFarView;
        private Button _editNicknameButton;
        private UpdateLatencyMessageView _updateLatencyMessageView;
        private LinearLayout _usageSoFarViewContainer;

        /// <summary>
        /// The code-only constructor passes null attributes to the other constructor, so both paths
        /// inflate the same layout.
        /// </summary>
        public LineView(Context context) : this(context, null)
        {
        }

        public LineView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = LayoutInflater.From(context);
            // Passing this as the root attaches the layout's children directly to this view, which
            // is what lets FindViews find them by id.
            inflater.Inflate(Resource.Layout.line_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each FindView call stores the found child in the referenced field. The bindings,
            // styling and accessibility steps below read these fields, so they rely on this having
            // run.
            view.FindView(ref _nickname, Resource.Id.nickname);
            view.FindView(ref _lineNumber, Resource.Id.line_number);
            view.FindView(ref _editNicknameButton, Resource.Id.edit_nickname_button);
            view.FindView(ref _nicknameAndNumberContainer, Resource.Id.nickname_and_number_container);
            view.FindView(ref _updateLatencyMessageView, Resource.Id.update_latency_message_view);
            view.FindView(ref _usageSoFarView, Resource.Id.usage_so_far_view);
            view.FindView(ref _lineStatus, Resource.Id.line_status);
            view.FindView(ref _usageSoFarViewContainer, Resource.Id.usage_so_far_view_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // One-way bindings push view model values onto the views and never write user changes
            // back.
            this.OneWayBind(ViewModel, vm => vm.Name, v => v._nickname.Text);
            this.OneWayBind(ViewModel, vm => vm.Number, v => v._lineNumber.Text);
            this.OneWayBind(ViewModel, vm => vm.EditNameText, v => v._editNicknameButton.Text);
            this.OneWayBind(ViewModel, vm => vm.EditNicknameAccessibilityLabel, v => v._editNicknameButton.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.LineNameContactInfoAccessibilityLabel, v => v._nicknameAndNumberContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.LatencyMessageViewModel, v => v._updateLatencyMessageView.ViewModel);
            // ShowLatencyView is turned into a Visibility value, so the latency message shows or
            // hides with that flag.
            this.OneWayBind(ViewModel, vm => vm.ShowLatencyView, v => v._updateLatencyMessageView.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.Name, v => v._nickname.Text);
            this.OneWayBind(ViewModel, vm => vm.Number, v => v._lineNumber.Text);
            this.OneWayBind(ViewModel, vm => vm.EditNameText, v => v._editNicknameButton.Text);
            this.OneWayBind(ViewModel, vm => vm.EditNicknameAccessibilityLabel, v => v._editNicknameButton.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.LineNameContactInfoAccessibilityLabel, v => v._nicknameAndNumberContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.UsageSoFarViewModel, v => v._usageSoFarView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.StatusText, v => v._lineStatus.Text);
            // The status line's visibility follows IsStatusTextEmpty through IsGoneConverter
            // rather than being worked out from StatusText here.
            this.OneWayBind(ViewModel, vm => vm.IsStatusTextEmpty, v => v._lineStatus.Visibility, new IsGoneConverter());
            // IsWatchLine drives both the number and the usage container, so these two always
            // toggle together.
            this.OneWayBind(ViewModel, vm => vm.IsWatchLine, v => v._lineNumber.Visibility, new IsGoneConverter());
			this.OneWayBind(ViewModel, vm => vm.IsWatchLine, v => v._usageSoFarViewContainer.Visibility, new IsGoneConverter());
            // The command binding joins the view model's LocalDisposables, so it is released along
            // with that collection.
            this.BindCommand(ViewModel, vm => vm.EditNickNameCommand, v => v._editNicknameButton)
                .DisposeWith(ViewModel?.LocalDisposables);
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // StatusTextColor is read once rather than bound, so the colour changes only when
            // StyleControls runs again.
            ThemeUtil.SetThemeBasedTextColorType(_lineStatus, ViewModel.StatusTextColor);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            _updateLatencyMessageView.ImportantForAccessibility = ImportantForAccessibility.Yes;
            // Screen readers reach the container and its bound contact label instead of the
            // separate nickname and number texts.
            _nickname.ImportantForAccessibility = ImportantForAccessibility.No;
            _lineNumber.ImportantForAccessibility = ImportantForAccessibility.No;
            _nicknameAndNumberContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _lineStatus.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model calls these delegates, which hand it navigation and focus work that
            // needs Android types.
            ViewModel.OnDisplayEditNickname = NavigateToEditNickNameActivity;
            ViewModel.OnCloseEditNickName = () =>
            {
                // When the nickname editor closes, accessibility focus goes back to the edit
                // button.
                AccessibilityUtil.Focus(_editNicknameButton, true, 2000);
            };
        }

        void NavigateToEditNickNameActivity(EditFieldOptions options, string lineId)
        {
            // The editor activity is started from this view's Context with the options and line id
            // that the view model supplied.
            var intent = EditNickNameActivity.NewIntent(Context, options, lineId);
            Context.StartActivity(intent);
        }
    }
}
