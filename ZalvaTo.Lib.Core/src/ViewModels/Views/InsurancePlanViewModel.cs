/*
 * Backs a protection-plan screen built from a list of components. The list is sorted by SortOrder,
 * then the title, minor title, claim link text and fine content are pulled out, each defaulting to
 * empty. The description child view models are filled into a new list by an extension method. Has
 * flags let the view hide empty parts, and the link command opens the configured claim URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;



namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class InsurancePlanViewModel : BaseViewModel
	{
		public InsurancePlanViewModel(List<ProtectionPlanDetailsComponent> sortedComponents)
		{
            // A null input stays null through the ?. chain, so every text falls back to empty, the
            // description list stays empty and all Has flags are false.
            sortedComponents = sortedComponents?.OrderBy(component => component.SortOrder).ToList();

            Title = sortedComponents?.GetText(Enums.ComponentType.TITLE) ?? string.Empty;
            MinorTitle = sortedComponents?.GetText(Enums.ComponentType.TITLE_MINOR) ?? string.Empty;
            // Removes trailing '>' characters, then surrounding whitespace. For example, "File a
            // claim >" becomes "File a claim".
            FileOrTrackAClaimLinkText = sortedComponents?.GetText(Enums.ComponentType.Link).TrimEnd('>').Trim() ?? string.Empty;
            LinkCommand = ReactiveCommand.Create(OpenUrl);
            FineContent = sortedComponents?.GetText(Enums.ComponentType.FINECONTENT) ?? string.Empty;

            DescriptionViewModels = new List<InsurancePlanDetailDescriptionViewModel>();
            // Fills the already-created list in place, so DescriptionViewModels is never null.
            sortedComponents?.GenerateDescriptionViewModels(DescriptionViewModels);

            HasTitle = !string.IsNullOrWhiteSpace(Title);
            HasMinorTitle = !string.IsNullOrWhiteSpace(MinorTitle);
            // HasUrl reflects only whether link text exists; the URL itself comes from
            // configuration in OpenUrl.
            HasUrl = !string.IsNullOrWhiteSpace(FileOrTrackAClaimLinkText);
            HasFineContent = !string.IsNullOrWhiteSpace(FineContent);
        }

        public string Title { get; private set; }
        public string MinorTitle { get; private set; }
        public string FileOrTrackAClaimLinkText { get; set; }
        public string FineContent { get; set; }

        public bool HasTitle { get; private set; }
        public bool HasMinorTitle { get; private set; }
        public bool HasUrl { get; private set; }
        public bool HasFineContent { get; private set; }

        public List<InsurancePlanDetailDescriptionViewModel> DescriptionViewModels { get; private set; }

        public ReactiveCommand<Unit, Unit> LinkCommand { get; set; }

        /// <summary>
        /// Tracks the action, then opens the URL from ConfigManager rather than from any component.
        /// </summary>
        public void OpenUrl()
        {
            AnalyticsManager?.Track(Resources.AnalyticsConstantsFile.AnalyticsEvents.SMPP.FileOrTrackAClaimUrlAction);
            WebHandler?.ShowNativeWebViewController(ConfigManager?.FileOrTrackAClaimUrl);
        }

    }
}
