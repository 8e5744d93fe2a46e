/*
 * Centralizes image asset identifiers as string constants, so views and view models name an image
 * by constant instead of repeating its literal. The constants are grouped by screen or purpose:
 * branding and backgrounds, arrows, alerts, greetings, payment and shipping marks, activation
 * steps, backups and the icon set. Because they are `const`, each value is copied into every
 * assembly that uses it at compile time. A changed value therefore reaches callers only after they
 * are recompiled.
 */
namespace ZalvaTo.Lib.Core.Resources
{
    public static class ImageNames
    {
        public const string ZalvaToLogo = "albeto_logo";
        public const string SignInBackgroundImage = "sign_in_background";
        public const string GlobalServicesIllustrationImage = "global_services_illustration";
        public const string ConnectionManagerImage = "connection_manager";

        /// <summary>
        /// The left, right and middle arrow pieces share a common prefix and differ only by
        /// position.
        /// </summary>
        public const string LeftTriangleArrow = "label_arrow_left";
        public const string RightTriangleArrow = "label_arrow_right";
        public const string MiddleTriangleArrow = "label_arrow_middle";

        /// <summary>
        /// General-purpose placeholder, edit, alert and redirect images used across several
        /// screens.
        /// </summary>
        public const string NoImage = "no_image";
        public const string EditPencil = "edit_pencil";
        public const string GenericAlertImage = "generic_alert";
        public const string BlankScreenPhone = "blank_phone_temp";
        public const string RedirectAlertImage = "redirect_alert";

        /// <summary>
        /// One greeting image for each part of the day, plus a generic one.
        /// </summary>
        public const string MorningGreeting = "greeting_morning";
        public const string AfternoonGreeting = "greeting_afternoon";
        public const string EveningGreeting = "greeting_evening";
        public const string GenericGreeting = "greeting_generic";

        public const string InTransit = "in_transit";

        /// <summary>
        /// Images for the two biometric sign-in options, face and fingerprint.
        /// </summary>
        public const string FaceID = "id_face";
        public const string TouchID = "id_touch";

        /// <summary>
        /// Card-network and bank-account logos all share a common prefix; UnknownLogo maps to the
        /// blank payment image.
        /// </summary>
        public const string AmericanExpressLogo = "payment_american_express";
        public const string DiscoverLogo = "payment_discover";
        public const string MastercardLogo = "payment_mastercard";
        public const string VisaLogo = "payment_visa";
        public const string CheckingAccountLogo = "payment_bank";
        public const string UnknownLogo = "payment_blank";

        public const string Fedex = "fedex";
        public const string CloseButton = "close_button";
        public const string Delivery = "delivery";
        public const string SIMCard = "sim_card";
        public const string PaperClip = "paper_clip";
        public const string SIMTray = "sim_tray";

        /// <summary>
        /// Images used on the activation screens for error, completed and in-progress states, plus
        /// the black-and-white pencil and phone icons.
        /// </summary>
        public const string ActivationErrorImage = "activation_error_image";
        public const string ActivationComplete = "activation_complete";
        public const string ActivationInProgress = "activation_in_progress";
        public const string VerticalOverflowMenu = "vertical_overflow_menu";
        public const string ActivationPencil = "bw_pencil";
        public const string ActivationMobilePhone = "bw_mobile";
        public const string DocumentIcon = "document_icon";

        public const string OutgoingCallIcon = "bw_outgoing_call";

        /// <summary>
        /// Backup illustrations for three device kinds: phone, tablet and watch.
        /// </summary>
        public const string MobileBackup = "mobile_backup";
        public const string TabletBackup = "tablet_backup";
        public const string WatchBackup = "watch_backup";

        /// <summary>
        /// The info and error banner images both map to filled caution icons and differ only in
        /// their base name.
        /// </summary>
        public const string BannerAlertInfoExclamation = "ki_caution_circle_f";
        public const string BannerAlertErrorExclamation = "ki_caution_alert_f";
        public const string CrossCircleRed = "ki_x_circle";

        /// <summary>
        /// Chevrons for all four directions share one prefix.
        /// </summary>
        public const string ForwardChevron = "ki_chevron_right";
        public const string BackChevron = "ki_chevron_left";
        public const string DownChevron = "ki_chevron_down";
        public const string UpChevron = "ki_chevron_up";

        /// <summary>
        /// Bottom navigation icons in their unselected outline form.
        /// </summary>
        public const string NavActivity = "ki_activity";
        public const string NavBilling = "ki_billing";
        public const string NavSupport = "ki_support";
        public const string NavSettings = "ki_settings";

        /// <summary>
        /// Selected navigation icons are the unselected identifiers with an "_f" suffix, so each
        /// tab switches between a matching pair.
        /// </summary>
        public const string NavActivitySelected = "ki_activity_f";
        public const string NavBillingSelected = "ki_billing_f";
        public const string NavSupportSelected = "ki_support_f";
        public const string NavSettingsSelected = "ki_settings_f";

        public const string SupportAskAlbeto = "ki_ivr_chat";
        public const string SearchIcon = "ki_search";
        public const string DarkGreenFilledCheckmark = "ki_checkmark_circle_f";
        public const string QuestionMark = "ki_question_circle";

        /// <summary>
        /// Icons used in usage and call listings, such as the direction arrows, international,
        /// Wi-Fi, filters and external-link marks.
        /// </summary>
        public const string SelectedCheckmark = "ki_checkmark";
        public const string Outgoing = "ki_arrow_up_right";
        public const string Incoming = "ki_arrow_down_left";
        public const string International = "ki_internet";
        public const string Wifi = "ki_wifi";
        public const string Slider = "ki_sliders";
        public const string Linkout = "ki_linkout";
    }
}
