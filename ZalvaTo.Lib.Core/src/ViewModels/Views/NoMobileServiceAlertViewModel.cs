/*
 * Holds the content of an alert shown when there is no mobile service. It copies texts and
 * callbacks from the options and uses a fixed image name. It exposes two commands that run the
 * primary and secondary callbacks. The options must be non-null, since every value is read from
 * them.
 */
using System;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;


namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class NoMobileServiceAlertViewModel : BaseViewModel
    {
        public NoMobileServiceAlertViewModel(NoMobileServiceAlertOptions noMobileServiceAlertOptions)
        {
            this.Title = noMobileServiceAlertOptions.Title;
            this.Description = noMobileServiceAlertOptions.Description;
            this.SubDescription = noMobileServiceAlertOptions.SubDescription;
            this.PrimaryButtonText = noMobileServiceAlertOptions.PrimaryButtonText;
            this.SecondaryButtonText = noMobileServiceAlertOptions.SecondaryButtonText;
            this.ImageName = "redirect_alert";
            this.OnPrimaryButtonCallToAction = noMobileServiceAlertOptions.OnPrimaryButtonCallToAction;
            this.OnSecondaryButtonCallToAction = noMobileServiceAlertOptions.OnSecondaryButtonCallToAction;
            this.OnDismissed = noMobileServiceAlertOptions.OnDismissed;
            // The command reads the property when it runs, so reassigning the callback later
            // changes what runs. The returned Task is the command's output and is not awaited
            // here. An unset callback yields null.
            this.PrimaryButtonCallToActionCommand = ReactiveCommand.Create<Task>(() =>
            {
                return OnPrimaryButtonCallToAction?.Invoke();
            });
            this.SecondaaryButtonCallToActionCommand = ReactiveCommand.Create<Task>(() =>
            {
                return OnSecondaryButtonCallToAction?.Invoke();
            });
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public string SubDescription { get; set; }

        public string PrimaryButtonText { get; set; }

        public string SecondaryButtonText { get; set; }

        public string ImageName { get; set; }

        /// <summary>
        /// Stored for the view to call; nothing in this class invokes it.
        /// </summary>
        public Action OnDismissed { get; set; }

        public Func<Task> OnPrimaryButtonCallToAction { get; set; }

        public Func<Task> OnSecondaryButtonCallToAction { get; set; }

        public ReactiveCommand<System.Reactive.Unit, Task> PrimaryButtonCallToActionCommand { get; set; }

        public ReactiveCommand<System.Reactive.Unit, Task> SecondaaryButtonCallToActionCommand { get; set; }
    }
}
