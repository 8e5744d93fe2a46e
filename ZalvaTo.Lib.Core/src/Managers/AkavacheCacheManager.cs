/*
 * Builds the two Akavache-backed stores the app uses and turns change notifications into cache
 * invalidations on the data repositories. One store is persisted in the user-account blob store
 * with a three-day offset; the other is a session store in the secure blob store with fifteen- and
 * five-minute offsets. Callers report a change through OnCacheRefresh, which first clears the
 * affected repository caches through InvalidateCache and then raises CacheRefresh with the change
 * type. Repositories are resolved from DependencyContainer on first use and kept in fields
 * afterwards. OnShutdown blocks until Akavache has shut down.
 */
using System;
using Akavache;
using Ninject.Infrastructure.Language;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Events;
using ZalvaTo.Lib.Core.Handlers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Providers;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    public class AkavacheCacheManager : ICacheManager
    {
        /// <summary>
        /// Long-lived store over BlobCache.UserAccount; the only expiration offset configured on it
        /// is the three-day one.
        /// </summary>
        public ICacheProvider PersistedCache { get; private set; }

        /// <summary>
        /// Store over BlobCache.Secure for per-session values; AuthenticationManager takes this
        /// property in its constructor and keeps its identity values here.
        /// </summary>
        public ICacheProvider SessionCache { get; private set; }

        private const int ExpirationMinutes = 15;
        private const int ShortExpirationMinutes = 5;

        /// <summary>
        /// Backing fields for the repository properties below; each stays null until its property
        /// is first read.
        /// </summary>
        private IActivationRepository _activationRepository;

        private IPlanRepository _planRepository;

        private IUsageRepository _usageRepository;

        private IBillStatementRepository _billStatementRepository;

        private IHistoricBillStatementOverviewRepository _historicBillStatementOverviewRepository;

        private ISettingsRepository _settingsRepository;

        private ICustomerRepository _customerRepository;

        private IMobilePaymentMethodRepository _paymentMethodsRepository;

        private IOrdersRepository _ordersRepository;

        /// <summary>
        /// Each repository property resolves its interface from DependencyContainer on first access
        /// and reuses that instance afterwards. Building this manager therefore needs no repository
        /// to be resolvable yet, and a repository is resolved only when an invalidation case first
        /// touches it.
        /// </summary>
        private IActivationRepository ActivationRepository
        {
            get
            {
                if (_activationRepository == null)
                {
                    _activationRepository = DependencyContainer.Get<IActivationRepository>();
                }
                return _activationRepository;
            }
        }

        private IPlanRepository PlanRepository
        {
            get
            {
                if (_planRepository == null)
                {
                    _planRepository = DependencyContainer.Get<IPlanRepository>();
                }
                return _planRepository;
            }
        }

        private IUsageRepository UsageRepository
        {
            get
            {
                if (_usageRepository == null)
                {
                    _usageRepository = DependencyContainer.Get<IUsageRepository>();
                }
                return _usageRepository;
            }
        }

        private IBillStatementRepository BillStatementRepository
        {
            get
            {
                if (_billStatementRepository == null)
                {
                    _billStatementRepository = DependencyContainer.Get<IBillStatementRepository>();
                }
                return _billStatementRepository;
            }
        }

        private IHistoricBillStatementOverviewRepository HistoricBillStatementOverviewRepository
        {
            get
            {
                if (_historicBillStatementOverviewRepository == null)
                {
                    _historicBillStatementOverviewRepository = DependencyContainer.Get<IHistoricBillStatementOverviewRepository>();
                }
                return _historicBillStatementOverviewRepository;
            }
        }

        private ISettingsRepository SettingsRepository
        {
            get
            {
                if (_settingsRepository == null)
                {
                    _settingsRepository = DependencyContainer.Get<ISettingsRepository>();
                }
                return _settingsRepository;
            }
        }

        private ICustomerRepository CustomerRepository
        {
            get
            {
                if (_customerRepository == null)
                {
                    _customerRepository = DependencyContainer.Get<ICustomerRepository>();
                }
                return _customerRepository;
            }
        }

        private IMobilePaymentMethodRepository PaymentMethodsRepository
        {
            get
            {
                if (_paymentMethodsRepository == null)
                {
                    _paymentMethodsRepository = DependencyContainer.Get<IMobilePaymentMethodRepository>();
                }
                return _paymentMethodsRepository;
            }
        }

        private IOrdersRepository OrdersRepository
        {
            get
            {
                if (_ordersRepository == null)
                {
                    _ordersRepository = DependencyContainer.Get<IOrdersRepository>();
                }
                return _ordersRepository;
            }
        }

        public AkavacheCacheManager(IConfigurationManager configurationManager)
        {
            // Assigned before BlobCache.UserAccount and BlobCache.Secure are read below, so those
            // stores are created under this application's name.
            BlobCache.ApplicationName = configurationManager.AppName;
            // Makes Akavache return dates read back from its stores with DateTimeKind.Utc.
            BlobCache.ForcedDateTimeKind = DateTimeKind.Utc;
            // The offset lambda calls DateTimeOffset.Now each time the provider invokes it, so an
            // expiry is measured from that moment, not from when this manager was built. For
            // example, if it is invoked at noon, the offset is noon three days later.
            PersistedCache = new AkavacheCacheProvider(BlobCache.UserAccount)
            {
                ThreeDayExpirationOffset = () => DateTimeOffset.Now.AddDays(3)
            };
            // Session values get a fifteen-minute default offset and a five-minute short offset,
            // each counted from the moment the provider calls the lambda.
            SessionCache = new AkavacheCacheProvider(Akavache.BlobCache.Secure)
            {
                CreateDefaultExpirationOffset = () => DateTimeOffset.Now.AddMinutes(15),
                CreateShortExpirationOffset = () => DateTimeOffset.Now.AddMinutes(5)
            };
        }

        /// <summary>
        /// Maps a change type to the repository caches that may hold data it made stale. The id is
        /// passed on only for PlanChange, to choose the plan to drop. A type with no case here
        /// clears nothing, so a new CacheRefreshType needs its own case to invalidate anything.
        /// </summary>
        private void InvalidateCache(CacheRefreshType type, string id = null)
        {
            switch (type)
            {
                // A plan change clears the widest set: the plan, usage summaries, bill statements,
                // settings and the historic bill overview.
                case CacheRefreshType.PlanChange:
                    PlanRepository.InvalidateCachedPlan(id);
                    UsageRepository.InvalidateCachedUsageSummaries();
                    BillStatementRepository.InvalidateCache();
                    SettingsRepository.InvalidateCache();
                    HistoricBillStatementOverviewRepository.InvalidateCache();
                    break;
                case CacheRefreshType.NicknameChange:
                    UsageRepository.InvalidateCachedUsageSummaries();
                    BillStatementRepository.InvalidateCache();
                    break;
                case CacheRefreshType.AddALine:
                    // Adding a line drops only the current bill statement entry, not the whole
                    // bill statement cache.
                    BillStatementRepository.InvalidateCurrentBillStatementCache();
                    UsageRepository.InvalidateCachedUsageSummaries();
                    SettingsRepository.InvalidateCache();
                    break;
                case CacheRefreshType.MakeAdditionalPaymentChange:
                    CustomerRepository.InvalidateCache();
                    BillStatementRepository.InvalidateCurrentBillStatementCache();
                    break;
                case CacheRefreshType.DataNotificationsSettingsChange:
                // These settings-only changes share one branch and clear just the settings
                // repository.
                case CacheRefreshType.AccountNotificationsSettingsChange:
                case CacheRefreshType.ContactInfoChange:
                case CacheRefreshType.ContactInfoVerificationChange:
                case CacheRefreshType.SpecialOffersEnrollmentChange:
                    SettingsRepository.InvalidateCache();
                    break;
                case CacheRefreshType.PaymentMethodsUpdate:
                    PaymentMethodsRepository.InvalidateCache();
                    BillStatementRepository.InvalidateCache();
                    HistoricBillStatementOverviewRepository.InvalidateCache();
                    break;
                // Besides bills, customer and history, only the OTMP status entry of the payment
                // methods repository is cleared here, not its whole cache.
                case CacheRefreshType.OTMPPaymentSuccessful:
                    BillStatementRepository.InvalidateCache();
                    CustomerRepository.InvalidateCache();
                    HistoricBillStatementOverviewRepository.InvalidateCache();
                    PaymentMethodsRepository.InvalidateOTMPStatusCache();
                    break;
                case CacheRefreshType.OrderShippingStatus:
                    BillStatementRepository.InvalidateCache();
                    OrdersRepository.InvalidateCache();
                    CustomerRepository.InvalidateCache();
                    break;
                // Both activation-related types clear the activation, customer and bill statement
                // caches together.
                case CacheRefreshType.ActivationDashboardChange:
                case CacheRefreshType.LineActivationStatusChange:
                    ActivationRepository.InvalidateCache();
                    CustomerRepository.InvalidateCache();
                    BillStatementRepository.InvalidateCache();
                    break;
                case CacheRefreshType.ConsentCaptureStatus:
                    ActivationRepository.InvalidateConsentCaptureStatusCache();
                    break;
                case CacheRefreshType.AccountLineSummary:
                    PlanRepository.InvalidateCacheAccountLineSummary();
                    break;
            }
        }

        /// <inheritdoc/>
        public event EventHandler<CacheRefreshEventArgs> CacheRefresh;

        /// <inheritdoc/>
        public void OnCacheRefresh(CacheRefreshType type, string id = null)
        {
            // Invalidation runs before the event so that a subscriber re-reading a repository in
            // its handler does not get the stale cached entry. The event args carry only the type;
            // the id is not passed to subscribers.
            InvalidateCache(type, id);
            CacheRefresh?.Invoke(this, new CacheRefreshEventArgs(type));
        }

        /// <inheritdoc/>
        public void OnShutdown()
        {
            // Wait turns Akavache's asynchronous shutdown into a blocking call, so the calling
            // thread resumes only after the stores have finished shutting down.
            Akavache.BlobCache.Shutdown().Wait();
        }
    }
}
