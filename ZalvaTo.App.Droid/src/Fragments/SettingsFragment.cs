/*
 * Runs the settings screen. It finds its child views, binds them one-way to a SettingsViewModel
 * with ReactiveUI, and gives the view model callbacks that open the biometric and
 * connection-manager activities. The bindings read fields that FindViews fills, so FindViews must
 * run before SetupBindings. Each activity starts for a result under its own request code. When one
 * returns, OnActivityResult turns that code back into a view model notification so the matching
 * section can update. The loading cover is forwarded to the base class only on the first load.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
  public class SettingsFragment : BaseFragment<SettingsViewModel>
  {
    #region Properties

    /// <summary>
    /// Takes no arguments, so the fragment starts with the up arrow off until SetDisplaysUpArrow
    /// changes it.
    /// </summary>
    public static SettingsFragment NewInstance()
    {
      return new SettingsFragment();
    }

    protected override int FragmentLayout => Resource.Layout.fragment_settings;
    protected override int SwipeRefreshLayoutResourceId => Resource.Id.srlSettings;
    /// <summary>
    /// Evaluated on each read, so it returns whatever SetDisplaysUpArrow last stored at the moment
    /// the base class asks.
    /// </summary>
    protected override bool DisplaysUpArrow => _shouldDisplayUpArrow;

    /// <summary>
    /// Starts true and is cleared by the first DisplayLoadingViews call, which makes the loading
    /// views a one-time event per instance.
    /// </summary>
    private bool _initialLoad = true;
    private bool _shouldDisplayUpArrow = false;
    /// <summary>
    /// The three request codes must stay distinct, because OnActivityResult tells the returning
    /// activities apart by these values alone. Any new launched activity needs its own unused code.
    /// </summary>
    private const int DisableSignInWithBiometricsRequestCode = 3;
    private const int EnrollInBiometricsRequestCode = 4;
    private const int ConnectionManagerRequestCode = 5;

    #endregion

    #region Private variables

    private SMABorderlessButton _signOutButton;
    private TermsAndConditionsLinksView _termsAndConditionsLinksView;
    private CaliforniaPrivacyLinksView _californiaPrivacyLinksView;
    private Caption2TextView _appVersion;
    private ContactInfoSettingsView _contactInfoView;
    private SingleElementView _biometricSettingsSingleElementView;
    private AccountNotificationsSectionView _accountNotificationsView;
    private DataNotificationsSectionView _dataNotificationsView;
    private ConnectionManagerSectionView _connectionManagerView;
    private SpecialOffersSectionView _specialOffersSectionView;
    private Title2TextView _signInPreferencesTitle;
    private BodyTextView _signInPreferencesDescription;
    private LinearLayout _signInSettingsLayout;
    private FrameLayout _settingsFrame;


    #endregion

    #region Public methods

    /// <summary>
    /// The parameter defaults to true, so a call with no argument turns the up arrow on.
    /// </summary>
    public void SetDisplaysUpArrow(bool displayArrow = true)
    {
      _shouldDisplayUpArrow = displayArrow;
    }

    #endregion

    #region Lifecycle events

    /// <summary>
    /// The base lookups run first. After that, the order of these calls does not matter, because
    /// each one writes a different field.
    /// </summary>
    protected override void FindViews(View view)
    {
      base.FindViews(view);

      view.FindView(ref _signOutButton, Resource.Id.btnSignOut);
      view.FindView(ref _termsAndConditionsLinksView, Resource.Id.termsAndConditionsLinksView);
      view.FindView(ref _californiaPrivacyLinksView, Resource.Id.californiaPrivacyLinksView);
      view.FindView(ref _contactInfoView, Resource.Id.contactInfoView);
      view.FindView(ref _dataNotificationsView, Resource.Id.dataNotificationSettingsSection);
      view.FindView(ref _connectionManagerView, Resource.Id.connectionManagerSettingsSection);
      view.FindView(ref _accountNotificationsView, Resource.Id.accountNotificationSettingsSection);
      view.FindView(ref _biometricSettingsSingleElementView, Resource.Id.biometricSettingsSingleElementView);
      view.FindView(ref _appVersion, Resource.Id.tvAppVersion);
      view.FindView(ref _signInPreferencesTitle, Resource.Id.tvSignInPreferencesHeader);
      view.FindView(ref _signInPreferencesDescription, Resource.Id.tvSignInPreferencesText);
      view.FindView(ref _signInSettingsLayout, Resource.Id.llSignInPreferencesSection);
      view.FindView(ref _settingsFrame, Resource.Id.flSettings);
      view.FindView(ref _specialOffersSectionView, Resource.Id.specialOfferSettingsSection);
    }

    /// <summary>
    /// Only the first call reaches the base class. Every later call, for example a refresh through
    /// the swipe-refresh layout, is ignored, so this override never shows the cover or error view
    /// again.
    /// </summary>
    protected override void DisplayLoadingViews(
      bool displayCover,
      bool displayLoadingError,
      Lib.Core.ViewModels.Views.PageLoadErrorViewModel loadingErrorViewModel = null)
    {
      if (_initialLoad)
      {
        base.DisplayLoadingViews(displayCover, displayLoadingError, loadingErrorViewModel);
        _initialLoad = false;
      }
    }

    protected override void SetupBindings()
    {
      base.SetupBindings();
      // The sign-out button runs the view model's command, and its label follows
      // SignOutButtonText.
      this.BindCommand(ViewModel, vm => vm.SignOutCommand, v => v._signOutButton);
      this.OneWayBind(ViewModel, vm => vm.SignOutButtonText, v => v._signOutButton.Text);
      this.OneWayBind(ViewModel, vm => vm.ContactInfoSettingsViewModel, v => v._contactInfoView.ViewModel);
      this.OneWayBind(ViewModel, vm => vm.DataNotificationsSectionViewModel, v => v._dataNotificationsView.ViewModel);
      // Each Has flag controls its section's Visibility through IsVisibleConverter. This binding
      // is separate from the ViewModel binding, so a section can hold a view model while it is
      // hidden.
      this.OneWayBind(ViewModel, vm => vm.HasDataNotifications, v => v._dataNotificationsView.Visibility, null, new IsVisibleConverter());
      this.OneWayBind(ViewModel, vm => vm.ConnectionManagerSectionViewModel, v => v._connectionManagerView.ViewModel);
      this.OneWayBind(ViewModel, vm => vm.HasAccountNotifications, v => v._accountNotificationsView.Visibility, null, new IsVisibleConverter());
      this.OneWayBind(ViewModel, vm => vm.AccountNotificationsSectionViewModel, v => v._accountNotificationsView.ViewModel);
      this.OneWayBind(ViewModel, vm => vm.TermsAndConditionsLinksViewModel, v => v._termsAndConditionsLinksView.ViewModel);
      this.OneWayBind(ViewModel, vm => vm.CaliforniaPolicyLinksViewModel, v => v._californiaPrivacyLinksView.ViewModel);
      this.OneWayBind(ViewModel, vm => vm.AppVersion, v => v._appVersion.Text);
      this.OneWayBind(ViewModel, vm => vm.BiometricSettingsViewModel, v => v._biometricSettingsSingleElementView.ViewModel);
      // The whole sign-in preferences block, with its title and description, depends on the
      // current user's biometrics policy flag.
      this.OneWayBind(ViewModel, vm => vm.CurrentUserHasBiometricsPolicyEnabled, v => v._signInSettingsLayout.Visibility, null, new IsVisibleConverter());
      this.OneWayBind(ViewModel, vm => vm.SignInSettingsText, v => v._signInPreferencesTitle.Text);
      this.OneWayBind(ViewModel, vm => vm.SignInSettingsDescriptionText, v => v._signInPreferencesDescription.Text);
      this.OneWayBind(ViewModel, vm => vm.HasConnectionManager, v => v._connectionManagerView.Visibility, null, new IsVisibleConverter());
      this.OneWayBind(ViewModel, vm => vm.SpecialOffersSectionViewModel, v => v._specialOffersSectionView.ViewModel);
      this.OneWayBind(ViewModel, vm => vm.HasSpecialOffers, v => v._specialOffersSectionView.Visibility, null, new IsVisibleConverter());
    }

    /// <summary>
    /// These are plain assignments, not event subscriptions, so each call replaces any callback
    /// stored before.
    /// </summary>
    protected override void SetupActions()
    {
      base.SetupActions();
      ViewModel.OnDisplayDisableBiometrics = OnDisplayDisableBiometrics;
      ViewModel.OnDisplayEnrollInBiometrics = OnDisplayEnrollInBiometrics;
      ViewModel.OnSetConnectionManager = DisplaySetConnectionManager;
    }

    /// <summary>
    /// Both biometric request codes end up here, so the view model gets the same notification after
    /// enrollment as after disabling.
    /// </summary>
    private void DetermineIfBiometricsDisabledOnDevice()
    {
      ViewModel?.OnTurnOffSignInWithBiometricsViewDismissed();
    }

    private void ConnectionManagerStatusChanged()
    {
      ViewModel?.ConnectionManagerStatusChanged();
    }

    /// <summary>
    /// resultCode and data are ignored, so a cancelled activity triggers the same refresh as a
    /// completed one. Request codes not listed here are dropped, and the base implementation is not
    /// called.
    /// </summary>
    public override void OnActivityResult(int requestCode, int resultCode, Intent data)
    {
      switch (requestCode)
      {
        case DisableSignInWithBiometricsRequestCode:
        case EnrollInBiometricsRequestCode:
          DetermineIfBiometricsDisabledOnDevice();
          break;
        case ConnectionManagerRequestCode:
          ConnectionManagerStatusChanged();
          break;
      }
    }

    #endregion

    #region Button Actions

    /// <summary>
    /// Invoked by the view model through the callback set in SetupActions. The result comes back to
    /// OnActivityResult under DisableSignInWithBiometricsRequestCode.
    /// </summary>
    private void OnDisplayDisableBiometrics()
    {
      var intent = DisableSignInWithBiometricsActivity.NewIntent(Context);
      StartActivityForResult(intent, DisableSignInWithBiometricsRequestCode);
    }

    private void OnDisplayEnrollInBiometrics()
    {
      var intent = EnrollInBiometricsActivity.NewIntent(Context, true);
      StartActivityForResult(intent, EnrollInBiometricsRequestCode);
    }

    /// <summary>
    /// The intent is built from the hosting Activity rather than Context. The result returns under
    /// ConnectionManagerRequestCode.
    /// </summary>
    private void DisplaySetConnectionManager()
    {
      var intent = SetConnectionManagerActivity.NewIntent(Activity);
      StartActivityForResult(intent, ConnectionManagerRequestCode);
    }

    #endregion
  }
}
