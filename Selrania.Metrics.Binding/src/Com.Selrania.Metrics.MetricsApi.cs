/*
 * Binds the abstract Java class com/selrania/metrics/MetricsApi, whose only member exposed here is
 * its static Companion. Companion is read through a cached field ID each time it is accessed.
 * MetricsApiConsts maps to the same Java name but is marked obsolete as an error, so any use of it
 * stops compilation.
 */
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi']"
	[Obsolete ("Use the 'MetricsApi' type. This type will be removed in a future release.", true)]
	[global::Android.Runtime.Register ("com/selrania/metrics/MetricsApi", DoNotGenerateAcw=true)]
	public abstract class MetricsApiConsts : global::Com.Selrania.Metrics.MetricsApi {
	
		private MetricsApiConsts () : base ()
		{
		}
	}

	[global::Android.Runtime.Register ("com/selrania/metrics/MetricsApi", DoNotGenerateAcw=true)]
	public abstract class MetricsApi : global::Java.Lang.Object {
	
		/// <summary>
		/// Resolved once when the type is initialized, unlike the lazily cached class references of
		/// the other wrappers.
		/// </summary>
		static IntPtr class_ref = JNIEnv.FindClass ("com/selrania/metrics/MetricsApi");

		/// <summary>
		/// Internal, so only this assembly can derive from MetricsApi.
		/// </summary>
		internal MetricsApi ()
		{
		}

		static IntPtr Companion_jfieldId;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi']/field[@name='Companion']"
		[Register ("Companion")]
		public static global::Com.Selrania.Metrics.MetricsApiCompanion Companion {
			get {
				if (Companion_jfieldId == IntPtr.Zero)
					Companion_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Companion", "Lcom/selrania/metrics/MetricsApi$Companion;");
				// Each read fetches the static field again and wraps the returned local reference;
				// only the field ID is cached.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsApiCompanion> (JNIEnv.GetStaticObjectField (class_ref, Companion_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}
    }

}
