/*
 * Splits a list of protection-plan components into a section description, subtitle, top and bottom
 * descriptions and bullet points, using extension methods. It sets one Has flag per piece so the
 * view can hide the missing ones. All values are set once in the constructor through plain
 * auto-properties, so later changes raise no notifications.
 */
using System.Collections.Generic;
using ReactiveUI;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class InsurancePlanDetailDescriptionViewModel : BaseViewModel
	{
		public InsurancePlanDetailDescriptionViewModel(List<ProtectionPlanDetailsComponent> components)
		{
            SectionDescription = components.SectionDescription();
            SubTitle = components.GetText(Enums.ComponentType.SUBTITLE);
            TopDescription = components.TopDescription();
            BottomDescription = components.BottomDescription();
            Bulletpoints = components.BulletPoints();

            // A whitespace-only string counts as absent, the same as null or empty.
            HasSectionDescription = !string.IsNullOrWhiteSpace(SectionDescription);
            HasSubTitle = !string.IsNullOrWhiteSpace(SubTitle);
            HasTopDescription = !string.IsNullOrWhiteSpace(TopDescription);
            HasBottomDescription = !string.IsNullOrWhiteSpace(BottomDescription);
            // Both a null list and an empty list count as having no bullet points.
            HasBulletPoints = Bulletpoints != null && Bulletpoints.Count > 0;
        }

        public string SectionDescription { get; set; }
        public string SubTitle { get; set; }
        public string TopDescription { get; set; }
        public string BottomDescription { get; set; }
        public IList<string> Bulletpoints { get; set; }

        public bool HasSectionDescription { get; set; }
        public bool HasSubTitle { get; set; }
        public bool HasTopDescription { get; set; }
        public bool HasBottomDescription { get; private set; }
        public bool HasBulletPoints { get; set; }

    }
}
