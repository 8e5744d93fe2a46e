/*
 * Holds the no-results message, stored through the base SetProperty helper. It also exposes the
 * localized "recommended for you" heading and a callback slot for a created article datasource.
 */
using System;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SupportNoResultsViewModel : BaseViewModel
	{
		private string _noResultsText;

		public string RecommendedForYouText => LocalizedStrings.Support_RecommendedForYou;

		public Action<SupportArticleDatasource> OnArticleDatasourceCreated { get; set; }

		public string NoResultsText
		{
			get => _noResultsText;
			set => SetProperty(ref _noResultsText, value);
		}
	}
}
