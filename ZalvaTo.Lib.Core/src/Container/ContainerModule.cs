/*
 * Registers the library's Ninject bindings, mapping each interface to the class the kernel builds
 * for it. The client and managers are singletons, so every consumer shares one instance for the
 * kernel's lifetime. Providers, repositories and most services are transient and are built anew on
 * each resolution. The bindings take effect once DependencyContainer.Build passes this module to a
 * new kernel.
 */
using ZalvaTo.Lib.Core.Clients;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Repositories;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services;
using ZalvaTo.Lib.Core.Services.Cache;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Providers;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.Container
{
	public class ContainerModule : BaseContainerModule
    {
		/// <summary>
		/// Ninject calls this when the module is loaded into a kernel. A second binding for the
		/// same interface in another module makes resolving that interface ambiguous; it does not
		/// override this one.
		/// </summary>
		public override void Load()
        {
            //Clients
            Bind<IAppClient>().To<AppClient>().InSingletonScope();

            //Providers
            Bind<ICacheProvider>().To<AkavacheCacheProvider>();
            // Providers have no scope, so Ninject's default transient scope gives each consumer
            // its own instance.
            Bind<IDateProvider>().To<DateProvider>();
			Bind<IGuidProvider>().To<GuidProvider>();
			Bind<IPhoneNumberFormatProvider>().To<PhoneNumberFormatProvider>();

            //Managers
			Bind<IAccountManager>().To<AccountManager>().InSingletonScope();
			Bind<IAuthenticationManager>().To<AuthenticationManager>().InSingletonScope();
			// The cache manager is a singleton while ICacheProvider above is transient, so
			// consumers share one manager but each gets a separate provider.
			Bind<ICacheManager>().To<AkavacheCacheManager>().InSingletonScope();
			Bind<IConfigurationManager>().To<ConfigurationManager>().InSingletonScope();
            Bind<IDynamicConfigurationManager>().To<DynamicConfigurationManager>().InSingletonScope();

			Bind<IImageManager>().To<LightWeightImageManager>().InSingletonScope();
			Bind<ILocalCredentialsManager>().To<LocalCredentialsManager>().InSingletonScope();
			Bind<INavConfigManager>().To<NavConfigManager>().InSingletonScope();
			Bind<IBannerAlertManager>().To<BannerAlertManager>().InSingletonScope();
			Bind<IAppFeedbackManager>().To<AppFeedbackManager>().InSingletonScope();
			Bind<IMockAccountManager>().To<MockAccountManager>().InSingletonScope();
			Bind<IResourceFileManager>().To<ResourceFileManager>().InSingletonScope();
            Bind<IBillingAddressManager>().To<BillingAddressManager>().InSingletonScope();

            //Repositories
            Bind<IActivationRepository>().To<ActivationRepository>();
			// Repositories have no scope, so each consumer that needs one gets a fresh instance.
			Bind<IAuthenticationRepository>().To<AuthenticationRepository>();
            Bind<IBillStatementRepository>().To<BillStatementRepository>();
            Bind<ICountryRepository>().To<CountryRepository>();
            Bind<ICustomerRepository>().To<CustomerRepository>();
            Bind<IHistoricBillStatementOverviewRepository>().To<HistoricBillStatementOverviewRepository>();
			Bind<ILineRepository>().To<LineRepository>();
			Bind<IPlanRepository>().To<PlanRepository>();
			Bind<IProfileRepository>().To<ProfileRepository>();
			Bind<ISettingsRepository>().To<SettingsRepository>();
			Bind<ISupportRepository>().To<SupportRepository>();
			Bind<IUsageRepository>().To<UsageRepository>();

			Bind<IVersionRepository>().To<VersionRepository>();
			Bind<ITDCSRepository>().To<TDCSRepository>();
			Bind<IInternationalRatesRepository>().To<InternationalRatesRepository>();
			Bind<IOrdersRepository>().To<OrdersRepository>();
			// These two come from the Repositories namespace yet are bound as singletons, the only
			// non-transient bindings in this section.
			Bind<IEmbeddedNavConfigService>().To<Repositories.EmbeddedNavConfigService>().InSingletonScope();
			Bind<IEmbeddedFeatureFlagService>().To<Repositories.EmbeddedFeatureFlagService>().InSingletonScope();
			Bind<ICampaignsRepository>().To<CampaignsRepository>();
			Bind<IInsurancePlanRepository>().To<InsurancePlanRepository>();

			//Services
			Bind<IAccountService>().To<AccountService>();
            Bind<IActivationService>().To<ActivationService>();
			Bind<IAuthenticationService>().To<AuthenticationService>();
            Bind<IBillingService>().To<BillingService>();
            Bind<ICountryService>().To<CountryService>();
            Bind<ICustomerService>().To<CustomerService>();
			Bind<ILineService>().To<LineService>();
			Bind<IPlanService>().To<PlanService>();
			Bind<IProfileService>().To<ProfileService>();
            // SettingsService is the only service kept as a singleton; every other service here is
            // created per resolution.
            Bind<ISettingsService>().To<SettingsService>().InSingletonScope();
            Bind<ISupportService>().To<SupportService>();
            Bind<IUsageService>().To<UsageService>();

			Bind<IVersionService>().To<VersionService>();
			Bind<ITDCSService>().To<TDCSService>();
			Bind<IInternationalRatesService>().To<InternationalRatesService>();
			Bind<ISimpleImageCaching>().To<SimpleImageCachingService>();
			Bind<ICampaignsService>().To<CampaignsService>();
			Bind<IInsurancePlanService>().To<InsurancePlanService>();

			//ViewModels
			Bind<SupportContactUsViewModel>().ToSelf().InSingletonScope();
			Bind<AddALineViewModel>().ToSelf().InSingletonScope();
			Bind<PageLoadErrorViewModel>().ToSelf().InSingletonScope();
			Bind<BillCycleProgressViewModel>().ToSelf().InSingletonScope();
			Bind<PaymentMethodViewModel>().ToSelf().InSingletonScope();
        }
    }
}
