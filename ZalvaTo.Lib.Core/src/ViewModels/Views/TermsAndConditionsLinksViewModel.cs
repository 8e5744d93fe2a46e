/*
 * Provides link texts and commands that open the configured privacy policy and terms URLs in the
 * native web view. NewInstance resolves the instance from the container and stores optional
 * analytics event names. A null name skips tracking for that link, but the page still opens.
 */
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class TermsAndConditionsLinksViewModel : BaseViewModel
	{
		public static TermsAndConditionsLinksViewModel NewInstance(
			string viewPrivacyPolicyActionEventCaseID = null,
			string viewTermsAndConditionsActionEventCaseID = null)
		{
			var viewModel = DependencyContainer.Get<TermsAndConditionsLinksViewModel>();
			viewModel._viewPrivacyPolicyActionEventCaseID = viewPrivacyPolicyActionEventCaseID;
			viewModel._viewTermsAndConditionsActionEventCaseID = viewTermsAndConditionsActionEventCaseID;

			return viewModel;
		}

		public TermsAndConditionsLinksViewModel(IConfigurationManager configurationManager)
		{
			_configurationManager = configurationManager;
		}

		public string ViewTermsAndConditionsText => LocalizedStrings.TermsAndConditionsLinks_ViewTermsAndConditions;

		public string ViewPrivacyPolicyText => LocalizedStrings.TermsAndConditionsLinks_ViewPrivacyPolicy;

		/// <summary>
		/// Expression-bodied, so each read creates a new ReactiveCommand wrapping the handler.
		/// </summary>
		public ReactiveCommand<Unit, Unit> ViewPrivacyPolicyCommand => ReactiveCommand.Create(OnViewPrivacyPolicy);

		public ReactiveCommand<Unit, Unit> ViewTermsAndConditionsCommand => ReactiveCommand.Create(OnViewTermsAndConditions);

		private readonly IConfigurationManager _configurationManager;

		private string _viewPrivacyPolicyActionEventCaseID;
		private string _viewTermsAndConditionsActionEventCaseID;

		private void OnViewPrivacyPolicy()
		{
			if (_viewPrivacyPolicyActionEventCaseID != null)
			{
				// Tracking happens before the web view is shown.
				AnalyticsManager?.Track(_viewPrivacyPolicyActionEventCaseID, null);
			}

			WebHandler?.ShowNativeWebViewController(_configurationManager.PrivacyPolicyUrl);
		}

		private void OnViewTermsAndConditions()
		{
			if (_viewTermsAndConditionsActionEventCaseID != null)
			{
				AnalyticsManager?.Track(_viewTermsAndConditionsActionEventCaseID, null);
			}

			WebHandler?.ShowNativeWebViewController(_configurationManager.TermsAndConditionsUrl);
		}
	}
}
