/*
 * Loads the core's embedded configuration, navigation, feature-flag and string resources directly
 * through their loaders, without the host, and checks values that the other tests rely on.
 */
using System.Linq;
using System.Reflection;
using Xunit;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.Lib.Core.Repositories;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// The embedded resources the core loads, read through the core's own loaders.
    /// </summary>
    public class CoreResourcesTests
    {
        [Fact]
        public void ConfigurationPointsAtTheAccountServersStandIn()
        {
            var configuration = new ConfigurationManager();

            // Both base URLs point at the same local server, so app and TDCS calls reach one
            // endpoint during tests.
            Assert.Equal("http://127.0.0.1:5180/", configuration.AppApiBaseUrl);
            Assert.Equal("http://127.0.0.1:5180/", configuration.TDCSApiBaseUrl);
        }

        [Fact]
        public void NavigationRootHoldsTheFourTabsInOrder()
        {
            var navConfig = new EmbeddedNavConfigService().GetEmbeddedNavFormat();

            // The order matters, because the tab indexes the other tests use (tab 1 for billing,
            // tab 3 for settings) follow this list.
            Assert.Equal(new[] { NavItemType.Activity, NavItemType.Billing, NavItemType.Support, NavItemType.Settings },
                navConfig.NavElements[NavItemType.Root].SubNavTypes);
        }

        [Fact]
        public void FeatureFlagsTurnScreensOnAndLeaveTheHidingFlagsOff()
        {
            var flags = new EmbeddedFeatureFlagService().GetEmbeddedFeatureFlags().EmbeddedFeatureFlags;

            Assert.True(flags[FeatureFlagType.OTMP]);
            Assert.False(flags[FeatureFlagType.HideNextPaymentCard]);
        }

        [Fact]
        public void EveryLocalizedStringHasAValue()
        {
            // Reflection reads every static string property, public or not, and collects the names
            // of those returning null or empty, so a failure lists every offending key at once
            // instead of stopping at the first.
            var empty = typeof(LocalizedStrings).GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(property => property.PropertyType == typeof(string))
                .Where(property => string.IsNullOrEmpty((string)property.GetValue(null)))
                .Select(property => property.Name)
                .ToList();

            Assert.Empty(empty);
        }
    }
}
