/*
 * Builds the two contact rows of the support screen and handles their taps. NewInstance resolves
 * the instance from the container, assigns the handlers, and only then builds ContactMethods; an
 * instance taken straight from the container has null ContactMethods. The call row shows the
 * formatted support number without a chevron and dials it. The second row opens the accessibility
 * URL. Dialing happens only on phones, and a flag blocks repeat taps until a one-second delayed
 * task clears it.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class SupportContactUsViewModel : BaseViewModel
	{
		public static SupportContactUsViewModel NewInstance(
			IAlertHandler alertHandler,
			IDialerHandler dialerHandler,
			IWebHandler webHandler)
		{
			// Constructor dependencies come from the container; the handlers come from the caller.
			var viewModel = DependencyContainer.Get<SupportContactUsViewModel>();
			viewModel.AlertHandler = alertHandler;
			viewModel.DialerHandler = dialerHandler;
			viewModel.WebHandler = webHandler;
			// CreateContactMethods reads the injected providers, so it must run after resolution.
			viewModel.ContactMethods = viewModel.CreateContactMethods();

			return viewModel;
		}

		/// <summary>
		/// Set when dialing starts and cleared by ReEnableButton, so taps inside that window are
		/// ignored.
		/// </summary>
		private bool _isDialing;
		private readonly ZalvaTo.Lib.Core.Managers.Interfaces.IConfigurationManager _configurationManager;
		private readonly ZalvaTo.Lib.Core.Managers.Interfaces.IDeviceManager _deviceManager;
		/// <summary>
		/// Delay in milliseconds before another call tap is accepted.
		/// </summary>
		private readonly int _delayTime = 1000;
		private readonly ZalvaTo.Lib.Core.Providers.Interfaces.IPhoneNumberFormatProvider _phoneNumberFormatProvider;

		public SupportContactUsViewModel(IConfigurationManager configurationManager,
			IDeviceManager deviceManager,
			IPhoneNumberFormatProvider phoneNumberFormatProvider)
		{
			_configurationManager = configurationManager;
			_deviceManager = deviceManager;
			_phoneNumberFormatProvider = phoneNumberFormatProvider;

			AccessibilityHelpText = LocalizedStrings.Accessibility_Hint_AccessibilityHelp;
			SupportHelpTitle = LocalizedStrings.Support_Help;
		}

		public string AccessibilityHelpText { get; set; }
		public string SupportHelpTitle { get; set; }
		public Func<bool> ShowChevron { get; set; }
		public List<SingleElementViewModel> ContactMethods { get; set; }

		public bool CheckArrow()
		{
			// Returns false when no ShowChevron delegate has been assigned.
			return ShowChevron?.Invoke() ?? false;
		}

		private List<SingleElementViewModel> CreateContactMethods()
		{
			string phoneNumberFormat = _phoneNumberFormatProvider.Format(_configurationManager.SupportPhoneNumber, false);

			// Marked first but not last; the accessibility row after it closes the group.
			var callAlbeto = new SingleElementViewModel(LocalizedStrings.Support_CallAlbeto, phoneNumberFormat, true, false)
			{
				OnElementSelected = CallSupport,
				HidesChevron = true
			};

			var accessibilityHelp = new SingleElementViewModel(LocalizedStrings.Support_AccessibilityHelp, string.Empty, false, true, showLinkImage: true)
			{
				OnElementSelected = NavigateToAccessibilitySupport
			};

			return new List<SingleElementViewModel>
			{
				callAlbeto,
				accessibilityHelp
			};
		}

		private void CallSupport()
		{
			// On non-phone devices the tap does nothing, including no analytics.
			if (!_deviceManager.DeviceIsPhone)
			{
				return;
			}

			if (_isDialing)
			{
				return;
			}

			_isDialing = true;

			// The configured number is prefixed with the "tel:" scheme for the dialer.
			DialerHandler?.OnDial("tel:" + _configurationManager?.SupportPhoneNumber);
			AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.Activity.ClickCallUsPhoneNumberAction, null);

			// Started without awaiting, so CallSupport returns at once and the flag clears about
			// 1000 ms later.
			Task.Run(ReEnableButton);
		}

		private void NavigateToAccessibilitySupport()
		{
			WebHandler?.ShowNativeWebViewController(_configurationManager.SupportAccessibilityUrl);

			AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.Activity.ClickGetHelpWithAccessibility, null);
		}

		private async Task ReEnableButton()
		{
			await Task.Delay(_delayTime);
			_isDialing = false;
		}
	}
}
