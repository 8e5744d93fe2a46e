/*
 * Extension methods over a list of protection plan detail components that pick out typed
 * components and split the list into sections for view models. The two Generate methods consume
 * the caller's list in place. Each pass builds one section from the front and adds a view model
 * for it. It then removes every component whose SortOrder is at or below the section's last
 * SortOrder and recurses on what is left. This removal assumes the list is ordered by SortOrder.
 * Several lookups catch and log exceptions and return an empty string or empty list instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class ProtectionPlanDetailsComponentExtensions
    {
        static readonly string TAG = "ProtectionPlanDetailsComponentExtensions";

        /// <summary>
        /// Copies components from the start up to and including the first CARDBREAK; with no
        /// CARDBREAK the whole list is copied. A null list or null element throws inside the try,
        /// is logged, and what was collected so far is returned.
        /// </summary>
        public static List<ProtectionPlanDetailsComponent> BuildInsurancePlanSectionComponent(this List<ProtectionPlanDetailsComponent> components)
        {
            var insurancePlanSectionComponents = new List<ProtectionPlanDetailsComponent>();
            try
            {
                foreach (var component in components)
                {
                    var type = component.ComponentType;
                    insurancePlanSectionComponents.Add(component);
                    // end of section
                    if (type == ComponentType.CARDBREAK)
                        break;
                }
            }
            catch(Exception e){
                Logger.Error(TAG, $"BuildInsurancePlanSectionComponent() Failed: ", e);
            }
            return insurancePlanSectionComponents;
        }

        /// <summary>
        /// Returns the first component's text only when that component is a DESCRIPTION; otherwise
        /// it returns an empty string.
        /// </summary>
        public static string SectionDescription(this List<ProtectionPlanDetailsComponent> components)
        {
            try
            {
                // An empty list throws here; the catch logs it and the method falls through to an
                // empty string.
                var firstComponent = components[0];
                if (firstComponent != null && firstComponent.ComponentType.Equals(ComponentType.DESCRIPTION))
                {
                    return firstComponent?.ComponentText;
                }
            }
            catch(Exception e){
                Logger.Error(TAG, $"SectionDescription() Failed: ", e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Needs at least two components, and with fewer the indexer throws into the catch. It
        /// returns the second component's text only when a SUBTITLE is followed by a DESCRIPTION.
        /// </summary>
        public static string TopDescription(this List<ProtectionPlanDetailsComponent> components)
        {
            try
            {
                var firstComponent = components[0];
                var secondComponent = components[1];
                if (firstComponent != null && secondComponent != null && firstComponent.ComponentType.Equals(ComponentType.SUBTITLE) &&
                    secondComponent.ComponentType.Equals(ComponentType.DESCRIPTION))
                {
                    return secondComponent?.ComponentText;
                }
            }
            catch (Exception e)
            {
                Logger.Error(TAG, $"TopDescription() Failed: ", e);
            }
            return string.Empty;
        }


        /// <summary>
        /// Texts of all BULLET components in list order; GetComponents never returns null, so a
        /// null or bullet-free list gives an empty list.
        /// </summary>
        public static List<string> BulletPoints(this List<ProtectionPlanDetailsComponent> components)
        {
            var bulletPoints = components.GetComponents(ComponentType.BULLET)
            ?.Select(component => component.ComponentText)?.ToList();
            return bulletPoints ?? new List<string>();
        }

        /// <summary>
        /// Returns the text of the component right after the last BULLET when it is a DESCRIPTION.
        /// For example, with [SUBTITLE, BULLET, BULLET, DESCRIPTION] the last bullet is at index 2
        /// and index 3 is returned. With no bullets, Count - 1 is -1, and a bullet at the very end
        /// makes ElementAt run past the list; both throw, are logged, and give an empty string.
        /// </summary>
        public static string BottomDescription(this List<ProtectionPlanDetailsComponent> components)
        {
            try
            {
                var bulletPoints = components.GetComponents(ComponentType.BULLET);
                var lastBullePoint = bulletPoints[bulletPoints.Count - 1];
                var index = components.IndexOf(lastBullePoint);
                var component = components.ElementAt(index + 1);
                if (component != null && component?.ComponentType == ComponentType.DESCRIPTION)
                {
                    return component?.ComponentText;
                }
            }
            catch (Exception e)
            {
                Logger.Error(TAG, $"BottomDescription() Failed: ", e);
            }
            return string.Empty;
        }

        /// <summary>
        /// First component of the given type, or null for a null or empty list or when none
        /// matches.
        /// </summary>
        public static ProtectionPlanDetailsComponent Component(this List<ProtectionPlanDetailsComponent> components, ComponentType componentType)
        {
            if (components == null || components?.Count < 1)
            {
                return null;
            }

            var validComps = components.Where(component => component.ComponentType == componentType);
            if (validComps.Count() <= 0)
            {
                return null;
            }

            var first = components.First(component => component.ComponentType == componentType);
            return first ?? null;
        }

        /// <summary>
        /// Text of the first component of the given type; an empty string when the list is null or
        /// empty, nothing matches, or the match's text is null.
        /// </summary>
        public static string GetText(this List<ProtectionPlanDetailsComponent> components, ComponentType componentType)
        {
            if (components == null || components?.Count < 1)
            {
                return string.Empty;
            }

            var validComps = components.Where(component => component.ComponentType == componentType);
            if (validComps.Count() > 0)
            {
                var first = components.First(component => component.ComponentType == componentType);
                return first?.ComponentText ?? string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// All components of the given type in list order, as a new list that is never null; a null
        /// element in the list throws from the type check.
        /// </summary>
        public static List<ProtectionPlanDetailsComponent> GetComponents(this List<ProtectionPlanDetailsComponent> components, ComponentType componentType)
        {
            var result = new List<ProtectionPlanDetailsComponent>();
            if (components == null || components?.Count < 1)
            {
                return result;
            }
            // has at least 1 of the component needed
            if (components?.Count(component => component.ComponentType == componentType) > 0)
            {
                return components.Where(component => component.ComponentType == componentType)?.ToList();
            }
            return result;
        }

        /// <summary>
        /// True when any component is a BULLET, TITLE, SUBTITLE or DESCRIPTION; an empty list, or
        /// one holding only other types, gives false. GenerateDescriptionViewModels uses it to
        /// decide whether another section is worth building.
        /// </summary>
        public static bool HasValidDetails(this List<ProtectionPlanDetailsComponent> sortedComponents){
            var validTypes = new List<ComponentType>() { ComponentType.BULLET, ComponentType.TITLE, ComponentType.SUBTITLE, ComponentType.DESCRIPTION };
            foreach (var validType in validTypes){
                var validComponents = sortedComponents.Where(component => component.ComponentType == validType).ToList();
                if (validComponents.Count > 0){
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects SUBTITLE, DESCRIPTION and BULLET components, skips other types, and stops
        /// before a second SUBTITLE, so a section holds at most one subtitle. For example,
        /// [SUBTITLE a, BULLET b, TITLE c, SUBTITLE d] gives [a, b].
        /// </summary>
        public static List<ProtectionPlanDetailsComponent> BuildSectionComponents(this List<ProtectionPlanDetailsComponent> components)
        {
            var sectionComponents = new List<ProtectionPlanDetailsComponent>();
            foreach (var component in components)
            {
                var type = component.ComponentType;
                if (type.Equals(ComponentType.SUBTITLE))
                {
                    if (sectionComponents != null && sectionComponents.SubTitleAlreadyExists())
                    {
                        break;
                    }
                    sectionComponents?.Add(component);
                }
                if (type.Equals(ComponentType.DESCRIPTION))
                {
                    sectionComponents?.Add(component);
                }
                if (type.Equals(ComponentType.BULLET))
                {
                    sectionComponents?.Add(component);
                }
            }
            return sectionComponents;
        }

        /// <summary>
        /// Adds one InsurancePlanDetailDescriptionViewModel per section to descriptionViewModels.
        /// It recurses while the remainder still holds a type that HasValidDetails accepts.
        /// </summary>
        public static void GenerateDescriptionViewModels(this List<ProtectionPlanDetailsComponent> sortedComponents, List<InsurancePlanDetailDescriptionViewModel> descriptionViewModels)
        {
            try
            {
                var list = sortedComponents != null ? sortedComponents.BuildSectionComponents() : null;
                // An empty section makes LastOrDefault return null, and a null input makes it
                // throw; either way the SortOrder read fails, is logged, and recursion stops.
                var lastIndex = list.LastOrDefault().SortOrder;
                // Shrinks the caller's list. A section ending at SortOrder 5 removes every
                // component with SortOrder 5 or less, including skipped types in that range.
                sortedComponents?.RemoveAll(component => component.SortOrder <= lastIndex);
                descriptionViewModels?.Add(new InsurancePlanDetailDescriptionViewModel(list));

                if (sortedComponents?.Count > 0 && sortedComponents?.Count > 0 && sortedComponents != null && sortedComponents.HasValidDetails())
                {
                    sortedComponents.GenerateDescriptionViewModels(descriptionViewModels);
                }
            }
            catch (Exception e)
            {
                Logger.Error(TAG, $"GenerateDescriptionViewModels() Failed: ", e);
            }
        }

        /// <summary>
        /// Splits the sorted list at each CARDBREAK into InsurancePlanViewModels that all share the
        /// given web handler, consuming the list until it is empty. For example, with sort orders 1
        /// to 3 and a CARDBREAK at 2, the first pass takes 1 and 2, and the second pass takes 3.
        /// </summary>
        public static void GenerateInsurancePlanSections(this List<ProtectionPlanDetailsComponent> sortedComponents, List<InsurancePlanViewModel> insurancePlanViewModels, Handlers.Interfaces.IWebHandler webHandler)
        {
            try
            {
                var list = sortedComponents.BuildInsurancePlanSectionComponent();
                insurancePlanViewModels?.Add(new InsurancePlanViewModel(list) { WebHandler = webHandler });
                var lastIndex = list.LastOrDefault().SortOrder;
                // Each pass removes at least the section's last component, so the list strictly
                // shrinks and the recursion ends, one level per section.
                sortedComponents.RemoveAll(component => component.SortOrder <= lastIndex);

                // there are more sections!
                if (sortedComponents.Count > 0)
                {
                    sortedComponents.GenerateInsurancePlanSections(insurancePlanViewModels, webHandler);
                }
            }
            catch (Exception e)
            {
                Logger.Error(TAG, $"GenerateInsurancePlanSections() Failed: ", e);
            }
        }

        /// <summary>
        /// True once the collected section holds a SUBTITLE; BuildSectionComponents uses it to stop
        /// at the next subtitle.
        /// </summary>
        static bool SubTitleAlreadyExists(this List<ProtectionPlanDetailsComponent> results)
        {
            if (results == null) return false;
            var subtitles = results.Where(component => component.ComponentType == ComponentType.SUBTITLE)?.ToList();
            return subtitles?.Count > 0;
        }
    }
}
