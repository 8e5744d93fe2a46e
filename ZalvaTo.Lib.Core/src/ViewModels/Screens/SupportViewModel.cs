/*
 * Drives the support landing screen. The constructor checks whether the support page is under
 * maintenance and sets the static texts and the share-feedback row. Start then either shows the
 * maintenance alert or creates the contact-us view model and loads content. Loading fetches
 * overview content and the active-lines flag in parallel, hands article and category datasources
 * to callbacks the view must assign beforehand, and decides whether chat is shown. Services are
 * resolved from DependencyContainer when the object is constructed, so they must be registered
 * before then.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReactiveUI.SourceGenerators;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// A view model for the support page.
    /// </summary>
    public partial class SupportViewModel : ScreenViewModel
    {
        private readonly string TAG = typeof(SupportViewModel).Name;
        private readonly IDeviceManager _deviceManager = DependencyContainer.Get<IDeviceManager>();
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        private readonly ISupportService _supportService = DependencyContainer.Get<ISupportService>();
        private readonly PagesUnderMaintenance _pageUnderMaintenance;
        [Reactive] public partial bool HasSelraNiaFeature { get; private set; }
        [Reactive] public partial SELRANIAChatViewModel SelraniaViewModel { get; private set; }
        [Reactive] public partial SingleElementViewModel InAppCustomerFeedbackViewModel { get; private set; }
        [Reactive] public partial SupportContactUsViewModel ContactUsViewModel { get; private set; }
        
        /// <summary>
        /// Declares OTMPPaymentSuccessful as the only cache refresh type this screen lists for the
        /// base class.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>
        {
            CacheRefreshType.OTMPPaymentSuccessful
        };

        public SupportViewModel()
        {
            // A non-null result means the page is under maintenance; when AccountManager is null,
            // a null list of pages is passed.
            _pageUnderMaintenance = PageLoadUtil.DetermineIfPageIsUnderMaintenance(
                MaintenancePageKey.Support,
                AccountManager?.PagesUnderMaintenance);
            
            ScreenTitle = LocalizedStrings.NavTitle_Support;
            // |= never clears the flag; since nothing else sets it, it ends up true exactly when a
            // maintenance entry was found.
            IsPageUnderMaintenance |= _pageUnderMaintenance != null;
            RecommendedHeading = LocalizedStrings.Support_RecommendedForYou;
            SupportHeading = LocalizedStrings.Support_AllSupportArticles;
            TermsAndConditionsText = LocalizedStrings.Support_TermsAndConditions;
            SearchHint = LocalizedStrings.Support_SearchHint;
            InAppCustomerFeedbackTitle = LocalizedStrings.InAppCustomerFeedback_Title;
            InAppCustomerFeedbackMessage = LocalizedStrings.InAppCustomerFeedback_Message;
            
            // Selecting the share-feedback row runs DisplayInAppCustomerFeedbackModal.
            InAppCustomerFeedbackViewModel = new SingleElementViewModel(
                LocalizedStrings.InAppCustomerFeedback_ShareFeedback,
                string.Empty,
                false,
                true,
                false,
                false,
                ""
            )
            {
                OnElementSelected = DisplayInAppCustomerFeedbackModal
            };
        }
        
        public override bool PullToRefreshEnabled => true;
        /// <summary>
        /// These callbacks are read during LoadData, and null ones are skipped, so a view that
        /// assigns them after loading misses the datasources.
        /// </summary>
        public Action<SupportArticleDatasource> OnArticleDatasourceCreated { get; set; }
        /// <summary>
        /// The delegate is captured when the category datasource is built, so reassigning this
        /// property later does not reach existing entries.
        /// </summary>
        public Action<SupportCategory> OnCategorySelected { get; set; }
        public Action<SupportCategoryDatasource> OnCategoryDatasourceCreated { get; set; }
        public bool IsPageUnderMaintenance { get; private set; }
        public Action OnShareFeedbackSelected { get; set; }
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.SupportOverview.PageView;
        public string InAppCustomerFeedbackMessage { get; set; }
        public string InAppCustomerFeedbackTitle { get; set; }
        public string RecommendedHeading { get; set; }
        public string SearchHint { get; set; }
        public string SupportHeading { get; set; }
        public string TermsAndConditionsText { get; set; }

        /// <inheritdoc />
        public override async Task Start()
        {
            await base.Start();
            
            // ContactUsViewModel is created only on the normal path, so it stays null while the
            // page is under maintenance.
            if (_pageUnderMaintenance == null)
            {
                ContactUsViewModel = SupportContactUsViewModel.NewInstance(AlertHandler, DialerHandler, WebHandler);
                await LoadData();
            }
            else
            {
                OnPageErrorAlert(
                    _pageUnderMaintenance.Title,
                    _pageUnderMaintenance.Message,
                    AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_support,
                    PageLoadErrorType.maintenancePage
                );
            }
        }

        public void DisplayInAppCustomerFeedbackModal()
        {
            // The callback runs before the action is tracked.
            OnShareFeedbackSelected?.Invoke();
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.SupportSearch.ShareFeedbackAction, null);
        }
        
        public void TrackSelectedCategory(string categoryName)
        {
            var featuredData = new Dictionary<string, object> {
            {
                AnalyticsConstants.Variables.SupportOverview.ElementName,
                categoryName
            }};

            AnalyticsManager.Track("melleRiaile_selectAction_link_internalSupportLink", featuredData);
        }

        private async Task LoadData()
        {
            // The loading work is wrapped in a delegate and handed to HandleLoadData, which runs
            // it.
            Func<Task> networkTask = async () =>
            {
                DisplayActiveBanner(BannerAlertManager.ActiveBannerViewModel);
                
                // Both requests start before either is awaited, so they run concurrently; if
                // either fails, WhenAll throws and neither callback below is called.
                var supportOverviewContentTask = _supportService.GetSupportOverviewContent();
                var hasLinesTask = _billingService.HasActiveLines();
                await Task.WhenAll(
                    supportOverviewContentTask,
                    hasLinesTask
                );

                // Reading Result does not block here because WhenAll has already completed both
                // tasks.
                OnArticleDatasourceCreated?.Invoke(new SupportArticleDatasource(supportOverviewContentTask.Result.SupportArticles));
                OnCategoryDatasourceCreated?.Invoke(new SupportCategoryDatasource(supportOverviewContentTask.Result.SupportCategories, OnCategorySelected));
                
                // Each load replaces the chat view model with a new one.
                SelraniaViewModel = new SELRANIAChatViewModel(LocalDisposables, ChatHandler);
                // Chat shows only when the platform's flag is on and the user has an active line;
                // iOS checks the iOS flag and any other platform the Android flag. For example,
                // flag on but no lines gives false.
                HasSelraNiaFeature = DynamicConfigManager.GetFeatureFlag(_deviceManager.Platform == DeviceOSType.IOS
                                          ? FeatureFlagType.selraniaEnablediOS
                                          : FeatureFlagType.selraniaEnabledAndroid) && hasLinesTask.Result;
            };
            await HandleLoadData(networkTask);
        }
    }
}
