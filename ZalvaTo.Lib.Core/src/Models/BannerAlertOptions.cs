/*
 * Settings for a banner alert: severity, category, message, a URL, and CTA link text, button text
 * and analytics event names.
 */
using ZalvaTo.Lib.Core.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using ZalvaTo.Lib.Core.Services;

namespace ZalvaTo.Lib.Core.Models
{
	public class BannerAlertOptions
	{
        /// <summary>
        /// Neither enum has a converter, so if serialized they appear as numbers.
        /// </summary>
        public BannerSeverityType Severity { get; set; }
        public BannerAlertCategoryType Category { get; set; }

        [Obsolete("Title property is deprecated. Please use the Message property instead.")]
        public string Title { get; set; }
        public string Message { get; set; }
        public string Url { get; set; }
        public string CTALinkText { get; set; }
        public string CTAButtonText { get; set; }
        public string CTAAnalyticsEvent { get; set; }
        public string CTAAnalyticsFeatureStartEvent { get; set; }
    }
}
