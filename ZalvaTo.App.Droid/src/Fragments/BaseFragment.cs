/*
 * Serves as the shared base for screens hosted inside an AppCompat activity. It inflates the
 * subclass layout, creates and injects the view model, and registers itself as that view model's
 * handler for action sheets, alerts, progress, toasts, web, dialing, scrolling, feedback, chat and
 * clipboard requests. OnCreate has to run before OnCreateView, because the setup hooks, bindings
 * and loading callbacks there read ViewModel. Loading, error, maintenance and banner states arrive
 * as callbacks that SetupLoadingViews wires onto the screen view model, and most of the resulting
 * UI work is forwarded to the hosting activity.
 */
using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Browser.CustomTabs;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.BottomSheet;
using ReactiveUI;
using ZalvaTo.App.Droid.AccessibilityDelegates;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Managers;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Providers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace ZalvaTo.App.Droid.Fragments
{
    /// <summary>
    /// Generic over the view model type so subclasses get a strongly typed ViewModel. Implementing
    /// IViewFor lets ReactiveUI bindings such as OneWayBind find the view model through this view.
    /// </summary>
    public abstract class BaseFragment<TViewModel> : AndroidX.Fragment.App.Fragment,
        INotifyPropertyChanged,
        IViewFor<TViewModel>,
        IActionSheetHandler,
        IAlertHandler,
        IKeyboardHandler,
        IProgressHUDHandler,
        IToastHandler,
        IWebHandler,
        IDialerHandler,
        IScrollHandler,
        IAppFeedbackHandler,
        IChatHandler,
        IClipboardHandler,
        IPullToRefreshHandler
        where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Layout resource inflated in OnCreateView. Every subclass must supply it.
        /// </summary>
        protected abstract int FragmentLayout { get; }

        /// <summary>
        /// Replaced by each SetupBanner call and kept so HideBanner can hide it later. It stays
        /// null until a banner has been shown.
        /// </summary>
        private BannerView _bannerView;

        /// <summary>
        /// View model types for which OnResume skips announcing the title to accessibility
        /// services. The list is filled once in the constructor.
        /// </summary>
        private List<System.Type> _invalidScreens;

        /// <summary>
        /// Target of ScrollTo and ScrollBy. The base class never assigns it, so a subclass has to
        /// set it, for example in FindViews, before those handlers are used.
        /// </summary>
        public ScrollView ScrollView;

        /// <summary>
        /// Root view returned from OnCreateView. It is also the anchor for toasts and the container
        /// searched when a banner is attached.
        /// </summary>
        public View baseFragmentLayout;
        /// <summary>
        /// The cast requires an attached activity that is an AppCompatActivity. Any other host
        /// makes it throw InvalidCastException.
        /// </summary>
        public AndroidX.AppCompat.App.ActionBar SupportActionBar => ((AppCompatActivity)this.Activity).SupportActionBar;

        /// <summary>
        /// Filled, like the other AppInject properties, by DependencyContainer.Inject at the start
        /// of OnCreate. Until then they hold their default null.
        /// </summary>
        [AppInject]
        public IProgressHUDProvider ProgressHUDProvider { get; private set; }

        [AppInject]
        public IConfigurationManager ConfigurationManager { get; private set; }

        [AppInject]
        public IASAPPManager SELRANIAManager { get; set; }

        [AppInject]
        public IApplicationManager ApplicationManager { get; set; }

        /// <summary>
        /// Zero disables pull-to-refresh. A positive id makes OnCreateView look up a
        /// SwipeRefreshLayout with that id.
        /// </summary>
        protected virtual int SwipeRefreshLayoutResourceId => 0;

        protected TViewModel ScreenViewModel => ViewModel;

        protected virtual bool DisplaysUpArrow => false;

        protected virtual bool HasActionBar => true;

        /// <summary>
        /// Applied to the host window's status bar every time the view is created.
        /// </summary>
        protected virtual Color StatusBarColor => ThemeUtil.GetThemeBasedColor(ColorResources.StatusBarBackgroundColor);

        /// <summary>
        /// Passed to SetHomeAsUpIndicator, where zero keeps the theme's default up indicator.
        /// </summary>
        protected virtual int UpArrowResource => 0;
        /// <summary>
        /// Reads and writes the action bar title. With no action bar the getter yields null and the
        /// setter does nothing. SetupBindings binds the screen title to this property.
        /// </summary>
        protected string Title
        {
            get => SupportActionBar?.Title;
            set => SupportActionBar?.SetTitle(Context, value);
        }

        protected BaseFragment()
        {
            _invalidScreens = new List<System.Type>
            {
                typeof(AccountActivityViewModel),
                typeof(BillingViewModel),
                typeof(SupportViewModel),
                typeof(SettingsViewModel)
            };
        }

        /// <summary>
        /// The order here matters. Injection comes first so that the providers exist.
        /// RetrieveArguments runs next so an overriding CreateViewModel can rely on what it read.
        /// The new view model then gets this fragment as its handlers before base.OnCreate runs.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            // Make sure this is initialized before Fragment is created
            DependencyContainer.Inject(this);

            RetrieveArguments();

            ViewModel = CreateViewModel();

            // Registers this fragment for each UI request the view model can raise. The keyboard
            // and pull-to-refresh handler interfaces are not assigned here.
            ViewModel.ActionSheetHandler = this;
            ViewModel.AlertHandler = this;
            ViewModel.ProgressHUDHandler = this;
            ViewModel.WebHandler = this;
            ViewModel.DialerHandler = this;
            ViewModel.ToastHandler = this;
            ViewModel.ScrollHandler = this;
            ViewModel.AppFeedbackHandler = this;
            ViewModel.ChatHandler = this;
            ViewModel.ClipboardHandler = this;

            // Only screen view models receive the deep-link flag. It is read from the host
            // activity's intent extras, and GetBoolean yields false when the key is absent.
            if (ViewModel is ScreenViewModel && ViewModel != null && Activity.Intent.Extras != null)
                (ViewModel as ScreenViewModel).IsNavigatedThroughDeepLink = Activity.Intent.Extras.GetBoolean("DeepLinkNavigationKey");

            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Runs the setup hooks in a fixed order: FindViews goes first so the actions, bindings and
        /// controls can use the found views. SetupLoadingViews precedes DisplayLoadingViews(false,
        /// false), and that call both clears any cover and triggers SetupLoadDataComplete once.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Lets this fragment contribute items to the options menu.
            HasOptionsMenu = true;

            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            baseFragmentLayout = inflater.Inflate(FragmentLayout, container, false);

            FindViews(baseFragmentLayout);
            SetupActions();
            SetupBindings();
            SetupControls(baseFragmentLayout);
            SetupAccessibility();
            SetupSupportActionBar();
            SetupLoadingViews();
            SetupComplete();
            DisplayLoadingViews(false, false);
            // The action bar belongs to the shared activity, so every screen sets its visibility
            // explicitly.
            if (!HasActionBar)
                SupportActionBar.Hide();
            else SupportActionBar.Show();

            (Activity as Activity)?.Window.SetStatusBarColor(StatusBarColor);
            (ViewModel as ScreenViewModel)?.TrackScreenInitialization();
            (ViewModel as ScreenViewModel)?.Start();

            // Pull-to-refresh is wired only when three things hold: the subclass supplies an id,
            // the view exists, and the screen view model enables it. The handler is attached again
            // each time the view is created.
            if (SwipeRefreshLayoutResourceId > 0)
            {
                var swipeContainer = baseFragmentLayout.FindViewById<SwipeRefreshLayout>(SwipeRefreshLayoutResourceId);

                var screenViewModel = ViewModel as ScreenViewModel;

                if (swipeContainer != null && screenViewModel.PullToRefreshEnabled)
                    swipeContainer.Refresh += SwipeContainer_Refresh;
            }

            // Runs after the action bar has been shown, so its title text view can be found.
            AttemptSetTitleAccessibilityHeading();

            return baseFragmentLayout;
        }

        /// <summary>
        /// Forwards the swipe to the view model, then clears Refreshing as soon as that call
        /// returns, so the spinner does not stay visible.
        /// </summary>
        private void SwipeContainer_Refresh(object sender, EventArgs e)
        {
            (ViewModel as ScreenViewModel).PullToRefreshEventHandler(sender, e);

            (sender as SwipeRefreshLayout).Refreshing = false;
        }

        /// <summary>
        /// The title is announced on each resume unless the view model's type is in _invalidScreens
        /// or the title is empty. A non-screen view model gives a null type, which is not in the
        /// list, so its title is still announced when one exists.
        /// </summary>
        public override void OnResume()
        {
            (ViewModel as ScreenViewModel)?.Resume();

            Type viewType = (ViewModel as ScreenViewModel)?.GetType();

            if (!_invalidScreens.Contains(viewType) && Title.IsNotNullOrEmpty())
                AccessibilityUtil.Announce(Context, Title, 0);

            base.OnResume();
        }

        /// <summary>
        /// Hook for looking up child views of the freshly inflated layout. It runs first in
        /// OnCreateView.
        /// </summary>
        protected virtual void FindViews(View view)
        {
        }

        /// <summary>
        /// Hook run in OnCreate before the view model exists, for reading fragment arguments.
        /// </summary>
        protected virtual void RetrieveArguments()
        {
        }

        /// <summary>
        /// By default the view model is resolved from the dependency container. Override this to
        /// build it another way.
        /// </summary>
        protected virtual TViewModel CreateViewModel()
        {
            return DependencyContainer.Get<TViewModel>();
        }

        /// <summary>
        /// Binds ScreenTitle one way to Title, so title changes in the view model reach the action
        /// bar. Overrides should call base to keep this binding.
        /// </summary>
        protected virtual void SetupBindings()
        {
            if (ViewModel is ScreenViewModel)
            {
                this.OneWayBind(ViewModel, vm => vm.ScreenTitle, v => v.Title);
            }
        }

        protected virtual void SetupActions()
        {
        }

        /// <summary>
        /// Runs after every other setup hook in OnCreateView and before the initial
        /// DisplayLoadingViews call.
        /// </summary>
        protected virtual void SetupComplete()
        {
        }

        /// <summary>
        /// Called whenever DisplayLoadingViews shows neither the cover nor an error. That happens
        /// once after setup and again on each load success.
        /// </summary>
        protected virtual void SetupLoadDataComplete()
        {
        }

        protected virtual void SetupControls(View view)
        {
        }
        protected virtual void SetupAccessibility()
        {
        }

        /// <summary>
        /// Notifies the view model after the base stop, each time the fragment leaves the
        /// foreground.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();

            (ViewModel as ScreenViewModel)?.NavigatingAway();
        }

        protected void StartActivityWithSlideAnimation(Intent intent)
        {
            this.Activity?.StartActivityWithSlideAnimation(intent);
        }

        protected void FinishWithSlideAnimation()
        {
            this.Activity?.FinishWithSlideAnimation();
        }

        /// <summary>
        /// Applies the up-arrow settings on every view creation. Only in dark mode does it also
        /// replace the action bar background, with a fixed color.
        /// </summary>
        private void SetupSupportActionBar()
        {
            SupportActionBar.SetDisplayHomeAsUpEnabled(DisplaysUpArrow);
            SupportActionBar.SetHomeAsUpIndicator(UpArrowResource);

            if (ApplicationManager != null && ApplicationManager.IsDarkModeTurnedOn)
            {
                ColorDrawable backgroundDrawable = new ColorDrawable(Color.ParseColor("#002133"));
                SupportActionBar.SetBackgroundDrawable(backgroundDrawable);
            }
        }

        /// <summary>
        /// Connects the screen view model's loading callbacks to this fragment; non-screen view
        /// models get none of them. Each view creation assigns the callbacks again, replacing the
        /// earlier ones.
        /// </summary>
        private void SetupLoadingViews()
        {
            var screenViewModel = ViewModel as ScreenViewModel;

            if (screenViewModel == null) return;
            
            screenViewModel.OnLoading = () => DisplayLoadingViews(true, false);

            screenViewModel.OnLoadSuccess = () => DisplayLoadingViews(false, false);

            // A load error reuses the view model's own PageLoadErrorViewModel. Its texts are
            // filled in before it is handed to the activity's error view.
            screenViewModel.OnLoadError = (error, title, message, pageLoadErrorType) =>
            {
                PageLoadErrorViewModel viewModel = screenViewModel.PageLoadErrorViewModel;
                viewModel.ExceptionString = error;
                viewModel.TitleText = title;
                viewModel.MessageText = message;

                this.DisplayLoadingViews(false, true, viewModel);

                (ViewModel as ScreenViewModel)?.TrackPageLoadErrorScreenPageView(null, pageLoadErrorType);
            };

            // Maintenance errors instead get a freshly built error view model, created in
            // ShowPageUnderMaintenanceView.
            screenViewModel.OnPageErrorAlert = ShowPageUnderMaintenanceView;

            screenViewModel.OnRemoveMaitenancePage = RemovePageUnderMaintenanceView;

            screenViewModel.OnDisplayBanner = SetupBanner;

            screenViewModel.OnHideBanner = HideBanner;

            screenViewModel.OnBannerCTA = BannerCTA;
        }

        /// <summary>
        /// Clears both the cover and the error view through the activity. Unlike
        /// DisplayLoadingViews, it does not run SetupLoadDataComplete.
        /// </summary>
        private void RemovePageUnderMaintenanceView()
        {
            (Activity as BaseActivity)?.DisplayLoadingViews(false, false);
        }

        /// <summary>
        /// The hosting BaseActivity owns the cover and error views. With any other host nothing is
        /// displayed, yet the completion hook below still runs when both flags are false.
        /// </summary>
        protected virtual void DisplayLoadingViews(bool displayCover, bool displayLoadingError, PageLoadErrorViewModel loadingErrorViewModel = null)
        {
            (Activity as BaseActivity)?.DisplayLoadingViews(displayCover, displayLoadingError, loadingErrorViewModel);

            if (displayCover == false && displayLoadingError == false)
                SetupLoadDataComplete();
        }

        /// <summary>
        /// Builds an error view model that shares the screen's LocalDisposables and sends its web
        /// and alert requests back to this fragment. It then records the page view with the page
        /// that failed.
        /// </summary>
        private void ShowPageUnderMaintenanceView(string title, string message, string currentPage, PageLoadErrorType pageLoadErrorType)
        {
            (Activity as BaseActivity)?.DisplayLoadingViews(false, true,
                new PageLoadErrorViewModel((ViewModel as ScreenViewModel)?.LocalDisposables, title, message, pageLoadErrorType)
                {
                    WebHandler = this,
                    AlertHandler = this
                });

            (ViewModel as ScreenViewModel)?.TrackPageLoadErrorScreenPageView(currentPage, pageLoadErrorType);
        }

        private TViewModel viewModel;

        /// <summary>
        /// Raises PropertyChanged only when a different reference is assigned. Setting the same
        /// instance again notifies no one.
        /// </summary>
        public TViewModel ViewModel
        {
            get => this.viewModel;
            set
            {
                if (this.viewModel != value)
                {
                    this.viewModel = value;

                    NotifyPropertyChanged(nameof(ViewModel));
                }
            }
        }

        /// <summary>
        /// Non-generic IViewFor access. The setter casts, so a value that is not a TViewModel
        /// throws InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => viewModel;
            set => ViewModel = (TViewModel)value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName would supply the name if it were omitted, but the only caller passes it
        /// explicitly.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        /// <summary>
        /// Builds default alert options and records the modal page view with their alert type. It
        /// then shows the alert through the overload below.
        /// </summary>
        public void ShowAlert(string title, string message)
        {
            var alert = new AlertOptions { Title = title, Message = message };
            (this.ViewModel as BaseViewModel)?.TrackModalErrorScreenPageView(alert.AlertType);
            ShowAlert(alert, false);
        }

        /// <summary>
        /// Null options are ignored, as is any call made when the activity is gone or finishing.
        /// Otherwise the alert type picks the native, alternate or default presentation.
        /// </summary>
        public void ShowAlert(AlertOptions alertOptions, bool invokeOnMainThread)
        {
            if (alertOptions == null)
            {
                return;
            }

            if (this.Activity != null && this.Activity.IsFinishing == false)
            {
                if (alertOptions.AlertType == AlertType.Native)
                {
                    this.Activity?.DisplayNativeAlert(alertOptions);
                }
                else if(alertOptions.AlertType == AlertType.ConnectionManger)
                {
                    this.Activity?.DisplayAlternateAlert(alertOptions);
                }
                else
                {
                    this.Activity?.DisplayAlert(alertOptions);
                }
            }
        }

        public void ShowAlert(PaymentProcessingAlertOptions alertOptions)
        {
            this.Activity?.DisplayAlert(alertOptions);
        }

        public void ShowAlert(NoMobileServiceAlertOptions noMobileServiceAlertOptions)
        {
            this.Activity?.DisplayAlert(noMobileServiceAlertOptions);
        }

        public void DismissKeyboard()
        {
            this.Activity?.DismissKeyboard();
        }

        /// <summary>
        /// Shows the progress HUD over the hosting activity. With no argument, the message is
        /// empty.
        /// </summary>
        public void ShowProgressHUD(string loadingMessage = "")
        {
            ProgressHUDProvider.ShowAsync(this.Activity, loadingMessage);
        }

        public void DismissProgressHUD()
        {
            // An empty completion callback is passed because nothing follows dismissal.
            ProgressHUDProvider.Dismiss(this.Activity, () => { });
        }

        /// <summary>
        /// Opens the URL in a Custom Tab with the builder's default appearance.
        /// </summary>
        public void ShowNativeWebViewController(string url)
        {
            var builder = new CustomTabsIntent.Builder();
            var customTabsIntent = builder.Build();
            customTabsIntent.LaunchUrl(this.Context, Android.Net.Uri.Parse(url));
        }

        public void OnDial(string url)
        {
            this.Activity?.NavigateToUrl(url);
        }

        /// <summary>
        /// Scrolls only when accessibility and touch exploration are both enabled; otherwise the
        /// call does nothing. The position is an absolute vertical offset, and x stays 0.
        /// </summary>
        public void ScrollTo(int scrollPosition)
        {
            var accessibilityManager = (AccessibilityManager)Context.GetSystemService(Context.AccessibilityService);
            var isAccessibilityEnabled = accessibilityManager.IsEnabled;
            var isExploreByTouchEnabled = accessibilityManager.IsTouchExplorationEnabled;
            if (isAccessibilityEnabled && isExploreByTouchEnabled)
            {
                ScrollView.SmoothScrollTo(0, scrollPosition);
            }
        }

        /// <summary>
        /// Uses the same accessibility gate as ScrollTo, but moves relative to the current
        /// position. For example, 200 scrolls down by 200 pixels and -200 scrolls back up.
        /// </summary>
        public void ScrollBy(int scrollPosition)
        {
            var accessibilityManager = (AccessibilityManager)Context.GetSystemService(Context.AccessibilityService);
            var isAccessibilityEnabled = accessibilityManager.IsEnabled;
            var isExploreByTouchEnabled = accessibilityManager.IsTouchExplorationEnabled;
            if (isAccessibilityEnabled && isExploreByTouchEnabled)
            {
                ScrollView.SmoothScrollBy(0, scrollPosition);
            }
        }

        /// <summary>
        /// The toast is anchored to the fragment's root view, so OnCreateView must already have
        /// run.
        /// </summary>
        public void PresentToast(string message, ToastSeverity severity = ToastSeverity.DEFAULT)
        {
            this.Activity?.PresentToast(baseFragmentLayout, message, severity);
        }

        public void NavigateToInAppFeedback()
        {
            Intent intent = CustomerFeedbackFormActivity.NewIntent(Activity);
            StartActivity(intent);
        }

        /// <summary>
        /// Opens the configured store page URL in a Custom Tab.
        /// </summary>
        public void NavigateToExternalAppFeedback()
        {
            ShowNativeWebViewController(ConfigurationManager.SMAGooglePlayStoreUrl);
        }

        public void OpenChat()
        {
            SELRANIAManager.OpenChat(); //PBI-48427, using common method available in SELRANIAManager
        }

        /// <summary>
        /// Any existing clip is first overwritten with an empty plain-text clip, and then the new
        /// text is set. Both clips use an empty label.
        /// </summary>
        public void CopyToClipBoard(string copiedText)
        {
            ClipboardManager clipboard = (ClipboardManager) Context.GetSystemService(Context.ClipboardService);
            if (clipboard.HasPrimaryClip)
            {
                clipboard.PrimaryClip = ClipData.NewPlainText(string.Empty, string.Empty);
            }
            var clip = ClipData.NewPlainText(string.Empty, copiedText);
            clipboard.PrimaryClip = clip;
        }


        /// <summary>
        /// Logic pushed here, to line up with latest PBI Requirements for bell icon notifications & color coding
        /// Refer PBI-10179, 9987, 9981 for more details
        /// </summary>
        /// <param name="bannerViewModel"></param>
        private void SetupBanner(BannerViewModel bannerViewModel)
        {
            // Each call replaces the stored banner with a new view bound to the given view model.
            _bannerView = new BannerView(this.Context)
            {
                ViewModel = bannerViewModel
            };

            // AttachBanner removes any earlier BannerView from the target container before
            // inserting this one at the top.
            AttachBanner(baseFragmentLayout);

            //PBI-9987, 9981 - Focus on PPM note banner (Account Activity Page only) if in view (from notification page)
            if (this is AccountActivityFragment)
            {
                AccessibilityUtil.Focus(_bannerView._bannerMessage, true, delayTime: 2000);
            }
        }

        /// <summary>
        /// Called when no banner applies any more after a reload, and when the banner is dismissed.
        /// </summary>
        private void HideBanner()
        {
            // Hides the banner rather than removing it, so it keeps its slot until the next
            // SetupBanner replaces it.
            if (_bannerView != null)
            {
                _bannerView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Maps each banner category to the screen that resolves it, and any other category does
        /// nothing. Only the autopay cases pass autoPaymentMethodDetails on.
        /// </summary>
        private void BannerCTA(BannerAlertCategoryType bannerAlertCategory, PaymentMethodDTO autoPaymentMethodDetails)
        {
            switch (bannerAlertCategory)
            {
                case BannerAlertCategoryType.NotMakingPayment:
                case BannerAlertCategoryType.BillStatementManualPayment_PastDue:
                case BannerAlertCategoryType.Delinquent:
                case BannerAlertCategoryType.PaypalPaymentFailed:
                    StartActivity(ManualPaymentAmountActivity.NewIntent(Context));
                    break;
                case BannerAlertCategoryType.PaperlessBillingEmailVerificationWarning:
                case BannerAlertCategoryType.PastResumeOrDisconnect:
                case BannerAlertCategoryType.PastAddPaymentMethod:
                    StartActivity(ManagePaymentMethodActivity.NewIntent(Context));
                    break;
                case BannerAlertCategoryType.NotMakingAutoPay:
                case BannerAlertCategoryType.AutoPayWillFail:
                    StartActivity(PaymentMethodDetailsActivity.NewIntent(Context, autoPaymentMethodDetails, true));
                    break;
                default:
                    // Do Nothing
                    break;
            }
        }

        /// <summary>
        /// Handles two layout shapes. With a SwipeRefreshLayout root and pull-to-refresh enabled,
        /// the banner goes first inside the LinearLayout that is the ScrollView's first child.
        /// Otherwise it goes first inside the root's first child, which has to be a ViewGroup.
        /// </summary>
        private void AttachBanner(View fragmentLayout)
        {
            if (fragmentLayout is SwipeRefreshLayout && (ViewModel as ScreenViewModel).PullToRefreshEnabled)
            {
                var childViews = fragmentLayout.GetChildViews();

                var scrollView = childViews.FirstOrDefault(v => v is ScrollView) as ScrollView;

                var firstChild = scrollView.GetChildViews().FirstOrDefault() as LinearLayout;

                var firstChildChildViews = firstChild.GetChildViews();

                foreach (var child in firstChildChildViews)
                {
                    if(child is BannerView) firstChild.RemoveView(child);
                }

                firstChild.AddView(_bannerView, 0);
            }
            else
            {
                var childViews = fragmentLayout.GetChildViews();

                var firstChild = (ViewGroup)childViews.FirstOrDefault();

                var children = firstChild.GetChildViews();

                foreach (var child in children)
                {
                    if (child is BannerView) firstChild.RemoveView(child);
                }

                firstChild.AddView(_bannerView, 0);
            }
        }
        
        /// <summary>
        /// Marks the action bar's title text views as accessibility headings. The action bar
        /// container is found by resource name at runtime.
        /// </summary>
        private void AttemptSetTitleAccessibilityHeading()
        {
            // GetIdentifier returns 0 when no such id exists. FindViewById then finds no view, so
            // the method returns early.
            var titleId = Resources.GetIdentifier("action_bar", "id", Activity.PackageName);
            if (!(Activity.Window.DecorView.FindViewById(titleId) is View actionBarView))
            {
                return;
            }
            List<View> actionBarChildViews = actionBarView.GetChildViews();
            foreach (View view in actionBarChildViews)
            {
                // This is an exact type match, so subclasses of AppCompatTextView are not marked.
                if(view.GetType() == typeof(AppCompatTextView))
                {
                    view.SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
                }
            }
        }

        #region IActionSheetHandler

        /// <summary>
        /// Each call creates a new bottom sheet dialog that hosts a view built from the model.
        /// </summary>
        public void DisplayActionSheet(ActionSheetModel actionSheetModel, Action completionHandler = null)
        {
            BottomSheetDialog bottomDialogSheet = new BottomSheetDialog(Context);
            var actionSheetView = new BottomSheetDialogView(Context);
            // Picking an action closes the sheet and then runs the completion handler, if any.
            actionSheetView.SetupActionSheet(actionSheetModel, () => {
                bottomDialogSheet?.Dismiss ();
                completionHandler?.Invoke();
            });
            bottomDialogSheet.SetContentView(actionSheetView);
            bottomDialogSheet.Show();
        }

        #endregion

        #region Pull to Refresh

        public void StartPullToRefreshAnimation()
        {
        }

        public void EndPullToRefreshAnimation()
        {
        }

        #endregion
    }
}
