/*
 * Configures an alert with a title, two descriptions, two buttons and their callbacks.
 */
using System;
using System.Threading.Tasks;
namespace ZalvaTo.Lib.Core.Models
{
    public class NoMobileServiceAlertOptions
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string SubDescription { get; set; }
        public string PrimaryButtonText { get; set; }
        public string SecondaryButtonText { get; set; }
        public Action OnDismissed { get; set; }
        /// <summary>
        /// The button actions return a Task for the caller to await, while the dismiss callback is
        /// a synchronous Action.
        /// </summary>
        public Func<Task> OnPrimaryButtonCallToAction { get; set; }
        public Func<Task> OnSecondaryButtonCallToAction { get; set; }
    }
}
