/*
 * Manages banner alerts. Display flags are set up and reset, and a category can be dismissed for
 * the current sign-in session and checked. A banner view model is built from options and auto
 * payment method details, and the active one is held in a settable property.
 */
using System.Reactive.Disposables;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IBannerAlertManager
    {
        BannerViewModel ActiveBannerViewModel { get; set; }

        void SetupBannerAlertsDisplayFlags();

        BannerViewModel SetupBannerAlertVM(CompositeDisposable disposables, BannerAlertOptions bannerAlertOptions, PaymentMethodDTO autoPaymentMethodDetails);

        void DismissForThisSignInSession(BannerAlertCategoryType bannerAlertCategoryType);

        bool IsBannerAlreadyDismissed(BannerAlertCategoryType bannerAlertCategoryType);

        void ResetBannerAlertsDisplayFlags();
    }
}
