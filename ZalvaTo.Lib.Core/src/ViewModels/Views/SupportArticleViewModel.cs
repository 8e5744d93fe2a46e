/*
 * Wraps one support article for a list row: its title, its summary as details, a last-row flag and
 * image names. DisplayArticle opens the article's link URL in the native web view and records an
 * analytics event carrying the article title.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SupportArticleViewModel : BaseViewModel
	{
		private readonly bool _isLastArticle;

		public SupportArticleViewModel(SupportArticle supportArticle, bool isLastArticle)
		{
			Article = supportArticle;
			_isLastArticle = isLastArticle;

			Title = Article?.Title;
			Details = Article?.Summary;
			IsLastArticle = _isLastArticle;

			ForwardChevronImageName = "ki_chevron_right";
			// Title and details are separated by a period. Either one may be null when the article
			// is null.
			AccessibilityLabel = $"{Title}. {Details}";
			LinkImageName = "ki_linkout";
		}

		public Action OnDisplayArticleDialogDismissed { get; set; }

		public SupportArticle Article { get; private set; }
		public string Title { get; set; }
		public string Details { get; set; }
		public bool IsLastArticle { get; set; }
		public string ForwardChevronImageName { get; set; }
		public string AccessibilityLabel { get; set; }
		public string LinkImageName { get; set; }

		public void DisplayArticle()
		{
			var analyticsVariables = new Dictionary<string, object>
			{
				{ Resources.AnalyticsConstants.Variables.SupportOverview.ElementName, Article?.Title },
			};

			// With a null WebHandler nothing opens, but the analytics event below is still
			// tracked. A null article or link passes a null URL.
			WebHandler?.ShowNativeWebViewController(Article?.Link?.Url);
			// The event name is a literal here, unlike the resource constants used elsewhere.
			AnalyticsManager.Track("melleRiaile_selectAction_link_externalSupportLink", analyticsVariables);
		}
	}
}
