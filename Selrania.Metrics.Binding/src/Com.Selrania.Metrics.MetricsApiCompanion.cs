/*
 * Wraps the Java MetricsApi$Companion object, whose create method builds a MetricsApi from a base
 * URL, an authorization interceptor and a verbose flag. There is no public constructor, so
 * instances come from wrapping existing Java references, such as the one MetricsApi.Companion
 * returns. The class reference and the method ID are looked up on first use and cached.
 */
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.Companion']"
	[global::Android.Runtime.Register ("com/selrania/metrics/MetricsApi$Companion", DoNotGenerateAcw=true)]
	public sealed class MetricsApiCompanion : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/MetricsApi$Companion", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsApiCompanion); }
		}

		internal MetricsApiCompanion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of create(String, AuthorizationInterceptor, boolean), which returns a
		/// MetricsApi.
		/// </summary>
		static IntPtr id_create_Ljava_lang_String_Lcom_selrania_metrics_interceptor_AuthorizationInterceptor_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.Companion']/method[@name='create' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.selrania.metrics.interceptor.AuthorizationInterceptor'] and parameter[3][@type='boolean']]"
		[Register ("create", "(Ljava/lang/String;Lcom/selrania/metrics/interceptor/AuthorizationInterceptor;Z)Lcom/selrania/metrics/MetricsApi;", "")]
		public unsafe global::Com.Selrania.Metrics.MetricsApi Create (string apiBaseUrl, global::Com.Selrania.Metrics.Interceptor.AuthorizationInterceptor authorizationInterceptor, bool isVerbose)
		{
			if (id_create_Ljava_lang_String_Lcom_selrania_metrics_interceptor_AuthorizationInterceptor_Z == IntPtr.Zero)
				id_create_Ljava_lang_String_Lcom_selrania_metrics_interceptor_AuthorizationInterceptor_Z = JNIEnv.GetMethodID (class_ref, "create", "(Ljava/lang/String;Lcom/selrania/metrics/interceptor/AuthorizationInterceptor;Z)Lcom/selrania/metrics/MetricsApi;");
			IntPtr native_apiBaseUrl = JNIEnv.NewString (apiBaseUrl);
			global::Com.Selrania.Metrics.MetricsApi __ret;
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_apiBaseUrl);
			// The interceptor is passed as the Java object behind its wrapper, so only the URL
			// needs a new JNI string.
			__args [1] = new JValue (authorizationInterceptor);
			__args [2] = new JValue (isVerbose);
			try {
				// The returned local reference is adopted by the MetricsApi wrapper through
				// TransferLocalRef, so the caller does not free it.
				__ret = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsApi> (JNIEnv.CallObjectMethod  (Handle, id_create_Ljava_lang_String_Lcom_selrania_metrics_interceptor_AuthorizationInterceptor_Z, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees only the URL string. This runs even if the Java call throws, in which case
				// nothing is returned.
				JNIEnv.DeleteLocalRef (native_apiBaseUrl);
			}
			return __ret;
		}
	}
}
