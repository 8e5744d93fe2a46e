/*
 * Wraps the Java MetricsApi$TokenResponse object, which holds one string token. Strings going into
 * Java, for the constructor and for copy, become JNI local references that are freed in a finally
 * block. Strings coming back are converted to C# strings by JNIEnv.GetString, which also takes
 * over the returned local reference. The method IDs and the class reference are cached after the
 * first lookup.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Selrania.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.TokenResponse']"
	[global::Android.Runtime.Register ("com/selrania/metrics/MetricsApi$TokenResponse", DoNotGenerateAcw=true)]
	public sealed class MetricsApiTokenResponse : global::Java.Lang.Object {
		/// <summary>
		/// Cached class reference, filled on the first use of class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/MetricsApi$TokenResponse", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsApiTokenResponse); }
		}

		/// <summary>
		/// Adopts an existing Java reference; this is how results returned from Java, such as copy,
		/// are wrapped.
		/// </summary>
		internal MetricsApiTokenResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.TokenResponse']/constructor[@name='MetricsApi.TokenResponse' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe MetricsApiTokenResponse (string token) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The token becomes a local Java string that must outlive the constructor call, so it
			// is deleted only afterwards, in finally.
			IntPtr native_token = JNIEnv.NewString (token);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_token);
			try {
				if (GetType () != typeof (MetricsApiTokenResponse)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", __args);
					return;
				}

				// Cached constructor ID for the (String) signature.
				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_token);
			}
		}

		static IntPtr id_getToken;
		public string Token {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.TokenResponse']/method[@name='getToken' and count(parameter)=0]"
			[Register ("getToken", "()Ljava/lang/String;", "")]
			get {
				if (id_getToken == IntPtr.Zero)
					id_getToken = JNIEnv.GetMethodID (class_ref, "getToken", "()Ljava/lang/String;");
				// Each read calls getToken and copies the result into a managed string;
				// TransferLocalRef releases the Java reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getToken), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_component1;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.TokenResponse']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Ljava/lang/String;", "")]
		public string Component1 ()
		{
			if (id_component1 == IntPtr.Zero)
				id_component1 = JNIEnv.GetMethodID (class_ref, "component1", "()Ljava/lang/String;");
			// component1 has the same return signature as getToken, but it has its own cached ID
			// and its own call.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_component1), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_copy_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.TokenResponse']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("copy", "(Ljava/lang/String;)Lcom/selrania/metrics/MetricsApi$TokenResponse;", "")]
		public unsafe global::Com.Selrania.Metrics.MetricsApiTokenResponse Copy (string token)
		{
			if (id_copy_Ljava_lang_String_ == IntPtr.Zero)
				id_copy_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "copy", "(Ljava/lang/String;)Lcom/selrania/metrics/MetricsApi$TokenResponse;");
			// copy needs its own Java string for the argument. That string is released once the
			// call returns or throws, while the returned object is kept by the new wrapper.
			IntPtr native_token = JNIEnv.NewString (token);
			global::Com.Selrania.Metrics.MetricsApiTokenResponse __ret;
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_token);
			try {
				__ret = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsApiTokenResponse> (JNIEnv.CallObjectMethod  (Handle, id_copy_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_token);
			}
			return __ret;
		}

	}
}
