/*
 * Decides, per sign-in session, whether a banner alert may be shown, and remembers which
 * categories the user dismissed. SetupBannerAlertsDisplayFlags creates a not-dismissed flag for
 * every category in a fixed valid list. It must run before SetupBannerAlertVM can return a banner
 * or the dismissal methods can be called. SetupBannerAlertVM builds a BannerViewModel and keeps it
 * as the active one, and DismissForThisSignInSession hides it and marks the category.
 * ResetBannerAlertsDisplayFlags drops all flags, so no banner is produced until setup runs again.
 */
using System.Collections.Generic;
using System.Reactive.Disposables;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Managers
{
    /// <summary>
    /// Manager for the IBannerAlertManager. This class is responsible for handling the business logic
    /// for BannerAlerts.
    /// </summary>
    /// <seealso cref="IBannerAlertManager" />
    public class BannerAlertManager : IBannerAlertManager
    {
        /// <summary>
        /// Null until setup runs and again after a reset; its keys are exactly the valid
        /// categories.
        /// </summary>
        private Dictionary<BannerAlertCategoryType, bool> _isBannerAlertDismissed;

        /// <summary>
        /// Categories that can be shown; a category missing from this list is never displayed by
        /// SetupBannerAlertVM.
        /// </summary>
        private readonly List<BannerAlertCategoryType> _validBannerAlerts;

        public BannerAlertManager()
        {
            _validBannerAlerts = new List<BannerAlertCategoryType>()
            {
                BannerAlertCategoryType.PaymentMethodExpiringSoonDeprecated,
                BannerAlertCategoryType.PaymentMethodExpiredDeprecated,
                BannerAlertCategoryType.BillStatementManualPayment_PastDue,
                BannerAlertCategoryType.BillStatementManualPayment_HotLined,
                BannerAlertCategoryType.PaymentMethodExpiringSoon,
                BannerAlertCategoryType.PaymentMethodExpired,
                BannerAlertCategoryType.OverDueAndPaymentMethodExpired,
                BannerAlertCategoryType.PastDueAndPaymentMethodExpired,
                BannerAlertCategoryType.OTMPFailed,
                BannerAlertCategoryType.CalifornialPastDueAndPaymentMethodExpired,
                BannerAlertCategoryType.CaliforniaPastDue,
                BannerAlertCategoryType.PortTransferAlbetoVoice,
                BannerAlertCategoryType.PortTransferError,
                BannerAlertCategoryType.UnpaidBills
            };
        }

        public BannerViewModel ActiveBannerViewModel { get; set; }

        /// <inheritdoc/>
        public void SetupBannerAlertsDisplayFlags()
        {
            // Replacing the dictionary means that running setup again also undoes every earlier
            // dismissal.
            _isBannerAlertDismissed = new Dictionary<BannerAlertCategoryType, bool>();

            foreach (var validBannerAlert in _validBannerAlerts)
            {
                _isBannerAlertDismissed.Add(validBannerAlert, false);
            }
        }

        /// <inheritdoc/>
        public BannerViewModel SetupBannerAlertVM(CompositeDisposable disposables, BannerAlertOptions bannerAlertOptions, PaymentMethodDTO autoPaymentMethodDTO)
        {
            if (bannerAlertOptions == null || bannerAlertOptions.Category == BannerAlertCategoryType.None)
            {
                ActiveBannerViewModel = null;
                return null;
            }

            // Without setup, or for a category outside the valid list, no banner is built.
            if (_isBannerAlertDismissed == null || !_isBannerAlertDismissed.ContainsKey(bannerAlertOptions.Category))
            {
                ActiveBannerViewModel = null;
                return null;
            }

            // Every null return also clears ActiveBannerViewModel, so no earlier banner stays
            // recorded as active.
            if (_isBannerAlertDismissed[bannerAlertOptions.Category])
            {
                ActiveBannerViewModel = null;
                return null;
            }

            // The new model replaces any earlier active one.
            ActiveBannerViewModel = BannerViewModel.NewInstance(disposables, bannerAlertOptions, autoPaymentMethodDTO);
            return ActiveBannerViewModel;
        }

        /// <inheritdoc/>
        public void DismissForThisSignInSession(BannerAlertCategoryType bannerAlertCategoryType)
        {
            // Goes through IsBannerAlreadyDismissed, so the same precondition holds: flags must be
            // set up and the category must be in the valid list. A second call for the same
            // category does nothing.
            if (!IsBannerAlreadyDismissed(bannerAlertCategoryType))
            {
                // Whatever banner is currently active is hidden and its OnDismissBanner callback
                // runs before the category flag is set.
                if (ActiveBannerViewModel != null)
                {
                    ActiveBannerViewModel.IsVisible = false;
                    ActiveBannerViewModel.OnDismissBanner?.Invoke();
                }

                ActiveBannerViewModel = null;
                _isBannerAlertDismissed[bannerAlertCategoryType] = true;
            }
        }

        /// <inheritdoc/>
        public void ResetBannerAlertsDisplayFlags()
        {
            ActiveBannerViewModel = null;
            _isBannerAlertDismissed = null;
        }

        /// <inheritdoc/>
        public bool IsBannerAlreadyDismissed(BannerAlertCategoryType bannerAlertCategoryType)
        {
            // Direct indexing throws NullReferenceException before setup or after a reset, and
            // KeyNotFoundException for a category not in the valid list.
            return _isBannerAlertDismissed[bannerAlertCategoryType];
        }
    }
}
