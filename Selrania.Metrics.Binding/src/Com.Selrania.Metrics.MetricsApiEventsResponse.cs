/*
 * Wraps the Java MetricsApi$EventsResponse object, which pairs a MetricsSettings object with a
 * count of processed events held as a Java long. It can be built from those two values, read back
 * through property getters or the component methods, and copied with new values. Each JNI method
 * ID is found once and cached in its own static field. No Java strings or lists are created on the
 * C# side, so unlike the sibling wrappers, no local references are freed after the calls.
 */
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsResponse']"
	[global::Android.Runtime.Register ("com/selrania/metrics/MetricsApi$EventsResponse", DoNotGenerateAcw=true)]
	public sealed class MetricsApiEventsResponse : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/MetricsApi$EventsResponse", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsApiEventsResponse); }
		}

		/// <summary>
		/// Adopts an existing Java reference, as happens when a Java call returns an EventsResponse
		/// that GetObject wraps.
		/// </summary>
		internal MetricsApiEventsResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lcom_selrania_metrics_MetricsSettings_J;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsResponse']/constructor[@name='MetricsApi.EventsResponse' and count(parameter)=2 and parameter[1][@type='com.selrania.metrics.MetricsSettings'] and parameter[2][@type='long']]"
		[Register (".ctor", "(Lcom/selrania/metrics/MetricsSettings;J)V", "")]
		public unsafe MetricsApiEventsResponse (global::Com.Selrania.Metrics.MetricsSettings metricsSettings, long numEventsProcessed) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Index 0 is the Java object behind the MetricsSettings wrapper and index 1 is the
			// 64-bit count, matching the signature (MetricsSettings, J).
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (metricsSettings);
			__args [1] = new JValue (numEventsProcessed);
			try {
				if (GetType () != typeof (MetricsApiEventsResponse)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/selrania/metrics/MetricsSettings;J)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/selrania/metrics/MetricsSettings;J)V", __args);
					return;
				}

				// The constructor ID is cached on first use and reused by every later
				// construction.
				if (id_ctor_Lcom_selrania_metrics_MetricsSettings_J == IntPtr.Zero)
					id_ctor_Lcom_selrania_metrics_MetricsSettings_J = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/selrania/metrics/MetricsSettings;J)V");
				// SetHandle takes over the local reference from StartCreateInstance before
				// FinishCreateInstance completes construction.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_selrania_metrics_MetricsSettings_J, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_selrania_metrics_MetricsSettings_J, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID of getMetricsSettings; it stays zero until the property is first read.
		/// </summary>
		static IntPtr id_getMetricsSettings;
		public global::Com.Selrania.Metrics.MetricsSettings MetricsSettings {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsResponse']/method[@name='getMetricsSettings' and count(parameter)=0]"
			[Register ("getMetricsSettings", "()Lcom/selrania/metrics/MetricsSettings;", "")]
			get {
				if (id_getMetricsSettings == IntPtr.Zero)
					id_getMetricsSettings = JNIEnv.GetMethodID (class_ref, "getMetricsSettings", "()Lcom/selrania/metrics/MetricsSettings;");
				// Each read returns a wrapper around the Java MetricsSettings and takes ownership
				// of the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsSettings> (JNIEnv.CallObjectMethod  (Handle, id_getMetricsSettings), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getNumEventsProcessed;
		public long NumEventsProcessed {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsResponse']/method[@name='getNumEventsProcessed' and count(parameter)=0]"
			[Register ("getNumEventsProcessed", "()J", "")]
			get {
				if (id_getNumEventsProcessed == IntPtr.Zero)
					id_getNumEventsProcessed = JNIEnv.GetMethodID (class_ref, "getNumEventsProcessed", "()J");
				// A Java long maps directly to a C# long, so the value comes back with no wrapper
				// and no reference to release.
				return JNIEnv.CallLongMethod (Handle, id_getNumEventsProcessed);
			}
		}

		static IntPtr id_component1;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsResponse']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Lcom/selrania/metrics/MetricsSettings;", "")]
		public global::Com.Selrania.Metrics.MetricsSettings Component1 ()
		{
			if (id_component1 == IntPtr.Zero)
				id_component1 = JNIEnv.GetMethodID (class_ref, "component1", "()Lcom/selrania/metrics/MetricsSettings;");
			// component1 and component2 call their own Java methods with their own IDs, separate
			// from the property getters, although they share return signatures.
			return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsSettings> (JNIEnv.CallObjectMethod  (Handle, id_component1), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_component2;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsResponse']/method[@name='component2' and count(parameter)=0]"
		[Register ("component2", "()J", "")]
		public long Component2 ()
		{
			if (id_component2 == IntPtr.Zero)
				id_component2 = JNIEnv.GetMethodID (class_ref, "component2", "()J");
			return JNIEnv.CallLongMethod (Handle, id_component2);
		}

		static IntPtr id_copy_Lcom_selrania_metrics_MetricsSettings_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsResponse']/method[@name='copy' and count(parameter)=2 and parameter[1][@type='com.selrania.metrics.MetricsSettings'] and parameter[2][@type='long']]"
		[Register ("copy", "(Lcom/selrania/metrics/MetricsSettings;J)Lcom/selrania/metrics/MetricsApi$EventsResponse;", "")]
		public unsafe global::Com.Selrania.Metrics.MetricsApiEventsResponse Copy (global::Com.Selrania.Metrics.MetricsSettings metricsSettings, long numEventsProcessed)
		{
			if (id_copy_Lcom_selrania_metrics_MetricsSettings_J == IntPtr.Zero)
				id_copy_Lcom_selrania_metrics_MetricsSettings_J = JNIEnv.GetMethodID (class_ref, "copy", "(Lcom/selrania/metrics/MetricsSettings;J)Lcom/selrania/metrics/MetricsApi$EventsResponse;");
			global::Com.Selrania.Metrics.MetricsApiEventsResponse __ret;
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (metricsSettings);
			__args [1] = new JValue (numEventsProcessed);
			// Both values go straight into the argument buffer, so no try/finally is needed; the
			// returned reference is adopted by the new wrapper.
			__ret = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsApiEventsResponse> (JNIEnv.CallObjectMethod  (Handle, id_copy_Lcom_selrania_metrics_MetricsSettings_J, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

	}
}
