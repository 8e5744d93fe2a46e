/*
 * Displays a device-upgrade eligibility card (a title, description, link text and learn-more row)
 * filled from a DeviceUpgradeEligibilityViewModel through ReactiveUI bindings. The constructor
 * inflates the layout into this layout itself. FindViews stores the child views in fields, and
 * SetupBindings binds view-model properties to those fields, so the lookups must have filled them
 * first.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive.Disposables;
using Xamarin.Essentials;

namespace ZalvaTo.App.Droid.Views
{
    public class DeviceUpgradeEligibilityView : BaseLinearLayout<DeviceUpgradeEligibilityViewModel>
    {

        #region - Private Variables -
        private LinkTextView _deviceUpgradeLinkTextView;
        private Title2TextView _deviceUpgradeTitle;
        private BodyTextView _deviceUpgradeDescription;
        private SingleElementView _deviceUpgradeLearnMoreNavigation;
        private LinearLayout _linkButtonContainer;
        #endregion

        #region - Constructors -
        public DeviceUpgradeEligibilityView(Context context) : this(context, null) { }
        /// <summary>
        /// The context-only constructor chains here, so both inflate the layout and the child views
        /// can be found.
        /// </summary>
        public DeviceUpgradeEligibilityView(Context context, IAttributeSet attrs) : base(context, attrs)  { View view = LayoutInflater.From(context).Inflate(Resource.Layout.device_upgrade_eligibility_view, this);  }
        #endregion

        #region - View Setup -
        protected override void FindViews(View view)
        {
            // Runs the base lookup first so any views the base class expects are found before this
            // view's own children.
            base.FindViews(view);

            //UI Elements
            view.FindView(ref _deviceUpgradeTitle, Resource.Id.device_upgrade_title);
            view.FindView(ref _deviceUpgradeDescription, Resource.Id.device_upgrade_description);
            view.FindView(ref _deviceUpgradeLinkTextView, Resource.Id.device_upgrade_link_text);
            view.FindView(ref _deviceUpgradeLearnMoreNavigation, Resource.Id.device_upgrade_learn_more_navigation);
            view.FindView(ref _linkButtonContainer, Resource.Id.link_button_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();


            // Each OneWayBind pushes view-model changes into the named child property; nothing
            // flows back to the view model.
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._deviceUpgradeTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._deviceUpgradeDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.LinkText, v => v._deviceUpgradeLinkTextView.LinkText);
            this.OneWayBind(ViewModel, vm => vm.LearnMoreNavigationViewModel, v => v._deviceUpgradeLearnMoreNavigation.ViewModel);

            // IsExternal drives two visibilities through converters named as opposites. For
            // example, true shows the link container and hides the learn-more row.
            this.OneWayBind(ViewModel, vm => vm.IsExternal, v => v._linkButtonContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.IsExternal, v => v._deviceUpgradeLearnMoreNavigation.Visibility, new IsGoneConverter());
            // Only the command binding is added to the view model's LocalDisposables, so it is
            // released along with them.
            this.BindCommand(ViewModel, vm => vm.LinkCommand, v => v._deviceUpgradeLinkTextView).DisposeWith(ViewModel?.LocalDisposables);
        }
        #endregion
    }

}
