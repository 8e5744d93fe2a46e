/*
 * Builds the lines screen for an account. It splits line summaries into device rows and smartwatch
 * rows, colours each row's status text, and decides whether another line may be added. NewInstance
 * resolves the view model from the container and fills both lists through CreateLinesViewModels,
 * which wires each row's selection back to OnElementSelected. A selection tracks an analytics
 * event and then passes the line id and device type to OnLineSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class YourLinesViewModel : BaseViewModel
    {
        const int MaximumLinesPerAccount = 10;
        const int MaximumLinesPerAccount_Deprecated = 5;
        bool _hasWatchLines = false;

        public static YourLinesViewModel NewInstance(List<LineSummary> lineSummaries, bool isStandaloneAccount, IWebHandler webHandler)
        {
            var viewModel = DependencyContainer.Get<YourLinesViewModel>();
            // The watch section is shown only when the AppleWatches flag is on and at least one
            // summary is a smartwatch.
            var hasWatchLines = viewModel.DynamicConfigManager.GetFeatureFlag(FeatureFlagType.AppleWatches);

            viewModel.HasWatchLines = hasWatchLines && lineSummaries.Any(line => line.DeviceType == PhysicalDeviceType.Smartwatch);

            // Smartwatch summaries are left out here whatever the flag says, so they appear only
            // through WatchLines, which stays unset when HasWatchLines is false.
            viewModel.DeviceLines = CreateLinesViewModels(lineSummaries.Where(line => !(line.DeviceType == PhysicalDeviceType.Smartwatch)).ToList(), viewModel.OnElementSelected, viewModel.DynamicConfigManager);

            if (viewModel.HasWatchLines)
            {
                viewModel.SmartWatchesTitle = LocalizedStrings.Activity_SmartWatches;
                viewModel.WatchLines = CreateLinesViewModels(lineSummaries.Where(line => line.DeviceType == PhysicalDeviceType.Smartwatch).ToList(), viewModel.OnElementSelected, viewModel.DynamicConfigManager);
            }

            // The same flag picks the line limit. With the flag on and 10 summaries, 10 < 10 is
            // false, so adding is not offered.
            var lineCount = viewModel.DynamicConfigManager.GetFeatureFlag(FeatureFlagType.AppleWatches) ? MaximumLinesPerAccount : MaximumLinesPerAccount_Deprecated;

            // Standalone accounts can never add a line, whatever the count.
            viewModel.CanAddALine = !isStandaloneAccount && lineSummaries?.Count < lineCount;
            viewModel.AddALineViewModel = AddALineViewModel.NewInstance(webHandler);

            return viewModel;
        }


        //PUBLIC VDIEWMODEL INTERFACE
        public bool HasWatchLines
        {
            get
            {
                return _hasWatchLines;
            }
            set
            {
                SetProperty(ref _hasWatchLines, value);
            }
        }
        public bool CanAddALine { get; set; }
        public AddALineViewModel AddALineViewModel { get; set; }
        public List<YourLinesLineViewModel> DeviceLines { get; set; }

        public List<YourLinesLineViewModel> WatchLines { get; set; }

        public string SmartWatchesTitle { get; set; }

        public Action<string, PhysicalDeviceType> OnLineSelected { get; set; }
        public Action OnLeavingApp { get; set; }

        /// <summary>
        /// linePosition is the zero-based index within the row's own list (device or watch), and
        /// totalLines is that list's count, as captured in CreateLinesViewModels.
        /// </summary>
        public void OnElementSelected(YourLinesLineViewModel lineViewModel, int linePosition, int totalLines)
        {
            var isWatch = lineViewModel.Summary.DeviceType == PhysicalDeviceType.Smartwatch;
            var action = isWatch ? AnalyticsConstants.EventNames.Activity.SelectViewLineWatchAction : AnalyticsConstants.EventNames.Activity.SelectViewLineAction;
            var dictionary = GenerateAnalyticValues(isWatch, lineViewModel, linePosition, totalLines);

            AnalyticsManager?.Track(action, dictionary);

            OnLineSelected?.Invoke(lineViewModel.Summary.LineId, lineViewModel.Summary.DeviceType);
        }

        private Dictionary<string, object> GenerateAnalyticValues(bool isWatch, YourLinesLineViewModel lineViewModel, int linePosition, int totalLines)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.Activity.ElementCount, totalLines},
                { AnalyticsConstants.Variables.Activity.ElementIndex, linePosition }
            };

            // Throttled lines add the detail text as a third colon-separated segment, for example
            // "Primary:Active:Reduced speed" instead of "Primary:Active".
            var linkAdditionalInfo = lineViewModel.Summary.LineThrottled
                ? $"{lineViewModel?.PrimaryText}:{lineViewModel?.Summary?.LineStatus.ToString()}:{lineViewModel?.DetailText}"
                : $"{lineViewModel?.PrimaryText}:{lineViewModel?.Summary?.LineStatus.ToString()}";
            dictionary.Add(AnalyticsConstants.Variables.Watches.LinkAdditionalInfo, linkAdditionalInfo);

            return dictionary;
        }

        private static List<YourLinesLineViewModel> CreateLinesViewModels(List<LineSummary> summaries, Action<YourLinesLineViewModel, int, int> onLineSelected, Managers.Interfaces.IDynamicConfigurationManager dynamicConfigManager)
        {
            // Only the final row gets true for its last-item argument. For 3 summaries, lastIndex
            // is 2.
            var lastIndex = summaries.Count - 1;
            var list = summaries.Select((usage, index) =>
            {
                // A line counts as reduced speed only when the NewBTGPolicy flag is on and it is
                // both throttled and Active. Such lines get the reduced-speed text and the caution
                // icon instead of the normal status text.
                var isReducedSpeed = dynamicConfigManager.GetFeatureFlag(FeatureFlagType.NewBTGPolicy)
                    && usage.LineThrottled && usage.LineStatus == LineStatusType.Active;
                var errorType = ActivationStatusUtil.GetActivationErrorType(usage);

                var detailText = isReducedSpeed
                    ? LocalizedStrings.AccountLine_Status_ReducedSpeed
                    : ActivationStatusUtil.LineStatusText(usage.LineStatus, errorType);

                var viewModel = new YourLinesLineViewModel(usage, detailText, index == lastIndex, isReducedSpeed ? "ki_caution_circle_f" : string.Empty);

                // The green check comes first and compares localized text, so a ready or
                // in-progress status stays green even when errorType is not None.
                if (viewModel.DetailText == LocalizedStrings.AccountLine_Status_ReadyToActivate || viewModel.DetailText == LocalizedStrings.AccountLine_Status_ActivationInProgress)
                {
                    viewModel.TextColor = TextColorType.Green;
                }
                else if (errorType != ActivationErrorType.None)
                {
                    viewModel.TextColor = TextColorType.Red;
                }
                else
                {
                    viewModel.TextColor = TextColorType.Default;
                }
                // The closure captures this row's own view model, index and list count, so each
                // row reports its own position when tapped.
                viewModel.OnElementSelected = () => onLineSelected?.Invoke(viewModel, index, summaries.Count);
                return viewModel;
            });

            // Materialising once fixes the row instances. Enumerating the lazy Select again would
            // build new view models that differ from those shown.
            return list.ToList();
        }
    }
}
