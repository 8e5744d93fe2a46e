/*
 * Wraps the Java class com/selrania/metrics/Log so C# can create one with a verbose flag and a
 * Kotlin Function1 callback, and then pass it messages. Each method finds its JNI method ID on
 * first use and caches it in a static field. It then converts the C# string to a JNI local
 * reference, calls into Java, and frees that reference afterwards.
 */
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='Log']"
	[global::Android.Runtime.Register ("com/selrania/metrics/Log", DoNotGenerateAcw=true)]
	public sealed class Log : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/Log", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Log); }
		}

		internal Log (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the (boolean, Function1) constructor; it stays zero until the first
		/// construction through this class.
		/// </summary>
		static IntPtr id_ctor_ZLkotlin_jvm_functions_Function1_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics']/class[@name='Log']/constructor[@name='Log' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='kotlin.jvm.functions.Function1']]"
		[Register (".ctor", "(ZLkotlin/jvm/functions/Function1;)V", "")]
		public unsafe Log (bool isVerbose, global::Kotlin.Jvm.Functions.IFunction1 logCallback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Arguments go in signature order, Z then the Function1 object, so index 0 must be the
			// flag and index 1 the callback; the stackalloc buffer lives until the constructor
			// returns.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (isVerbose);
			__args [1] = new JValue (logCallback);
			try {
				if (GetType () != typeof (Log)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(ZLkotlin/jvm/functions/Function1;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(ZLkotlin/jvm/functions/Function1;)V", __args);
					return;
				}

				if (id_ctor_ZLkotlin_jvm_functions_Function1_ == IntPtr.Zero)
					id_ctor_ZLkotlin_jvm_functions_Function1_ = JNIEnv.GetMethodID (class_ref, "<init>", "(ZLkotlin/jvm/functions/Function1;)V");
				// The new local reference is adopted by SetHandle before FinishCreateInstance runs
				// the Java constructor with the same arguments.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_ZLkotlin_jvm_functions_Function1_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_ZLkotlin_jvm_functions_Function1_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID of the Java error(String) method, shared by every Log instance.
		/// </summary>
		static IntPtr id_error_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='Log']/method[@name='error' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("error", "(Ljava/lang/String;)V", "")]
		public unsafe void Error (string message)
		{
			if (id_error_Ljava_lang_String_ == IntPtr.Zero)
				id_error_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "error", "(Ljava/lang/String;)V");
			// NewString yields a local reference that must be released; the finally block frees it
			// whether or not the Java call throws.
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_message);
				// Calls through this wrapper's Handle, so the object must already have been
				// constructed or adopted.
				JNIEnv.CallVoidMethod (Handle, id_error_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		/// <summary>
		/// Cached ID of the Java ifVerbose(String) method, looked up separately from error.
		/// </summary>
		static IntPtr id_ifVerbose_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='Log']/method[@name='ifVerbose' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("ifVerbose", "(Ljava/lang/String;)V", "")]
		public unsafe void IfVerbose (string message)
		{
			if (id_ifVerbose_Ljava_lang_String_ == IntPtr.Zero)
				id_ifVerbose_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "ifVerbose", "(Ljava/lang/String;)V");
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_message);
				// Follows the same pattern as Error: this side only marshals the message, makes
				// the call and releases the string.
				JNIEnv.CallVoidMethod (Handle, id_ifVerbose_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

	}
}
