/*
 * Configures an alert: title, messages, disclaimer, accessibility text, full-screen mode, two
 * async button callbacks and a dismiss action.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Models
{
    public class AlertOptions
    {
        [Obsolete("remove SecondMessage after AlternateAlertView is removed, Only for Temporary use for CM")]
        public string SecondMessage { get; set; }

        [Obsolete("Use MessageCollection instead.")]
        public string Message { get; set; }
        public string Title { get; set; }
        public IList<string> MessageCollection { get; set; }
        public string DisclaimerText { get; set; }
        public string SecondaryButtonCallToActionAccessibilityText { get; set; }
        public string DisclaimerAccessibilityText { get; set; }
        public bool IsFullScreen { get; set; }
        /// <summary>
        /// Button callbacks are async Func&lt;Task&gt; values, while OnDismissed below is a plain
        /// synchronous Action.
        /// </summary>
        public Func<Task> OnPrimaryButtonCallToAction { get; set; }
        public Func<Task> OnSecondaryButtonCallToAction { get; set; }
        public Action OnDismissed { get; set; }
        public AlertType AlertType { get; set; }
        
        /// <summary>
        /// Unless overwritten, the buttons use the localized Close and Cancel strings read when the
        /// object is created, and the secondary button is bold.
        /// </summary>
        public string PrimaryButtonCallToActionText { get; set; } = LocalizedStrings.Alert_Close;
        public string SecondaryButtonCallToActionText { get; set; } = LocalizedStrings.Alert_Cancel;
        public bool ShouldBoldSecondaryButton { get; set; } = true;
    }
}
