/*
 * Registers the com/selrania/metrics Java package with the type manager, so that Java class names
 * in it can be resolved to the C# wrapper types listed below.
 */
using System;
using Android.Runtime;

namespace Java.Interop {

	class __TypeRegistrations {

		static string[] package_com_selrania_metrics_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[]{"com/selrania/metrics"},
					new Converter<string, Type>[]{
						                 lookup_com_selrania_metrics_package,
					});
		}

		/// <summary>
		/// Returns null when the Java name has no entry; otherwise it loads the managed type by its
		/// name.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
				return null;
			return Type.GetType (type);
		}

		                private static Type lookup_com_selrania_metrics_package (string klass)
		{
						// The mapping array is built on the first lookup and reused after that;
						// each entry is the Java name, a colon, then the C# type name.
						if (package_com_selrania_metrics_mappings == null) {
								package_com_selrania_metrics_mappings = new string[]{
					"com/selrania/metrics/MetricsApi$Companion:Com.Selrania.Metrics.MetricsApiCompanion",
					"com/selrania/metrics/MetricsApi$EventsParams:Com.Selrania.Metrics.MetricsApiEventsParams",
					"com/selrania/metrics/MetricsApi$EventsResponse:Com.Selrania.Metrics.MetricsApiEventsResponse",
					"com/selrania/metrics/MetricsApi$TokenResponse:Com.Selrania.Metrics.MetricsApiTokenResponse",
				};
						}
						return Lookup (package_com_selrania_metrics_mappings, klass);
					}
				}
}
