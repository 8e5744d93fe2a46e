/*
 * Calls the static Java method runIf on com/selrania/metrics/ExtensionsKt from C# through JNI.
 * Both the class handle and the method ID are looked up on first use and kept in static fields.
 * Each call packs the receiver, the flag and the callback into a three-slot argument array, then
 * wraps the returned Java reference as a managed object.
 */
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='ExtensionsKt']"
	[global::Android.Runtime.Register ("com/selrania/metrics/ExtensionsKt", DoNotGenerateAcw=true)]
	public sealed class ExtensionsKt : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		static IntPtr id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_;

		internal static IntPtr class_ref {
			get {
				// The handle field is passed by ref so the class lookup result is stored there for
				// later calls.
				return JNIEnv.FindClass ("com/selrania/metrics/ExtensionsKt", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ExtensionsKt); }
		}

		internal ExtensionsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='ExtensionsKt']/method[@name='runIf' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='boolean'] and parameter[3][@type='kotlin.jvm.functions.Function1&lt;? super java.lang.Object&gt;']]"
		[Register ("runIf", "(Ljava/lang/Object;ZLkotlin/jvm/functions/Function1;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object? RunIf (global::Java.Lang.Object? _this_runIf, bool condition, global::Kotlin.Jvm.Functions.IFunction1? block)
		{
			// The lookup runs only while the stored ID is still zero, so later calls skip it.
			if (id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_ == IntPtr.Zero)
				id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_ = JNIEnv.GetStaticMethodID (class_ref, "runIf", "(Ljava/lang/Object;ZLkotlin/jvm/functions/Function1;)Ljava/lang/Object;");
			// This local reference belongs to this method and is released in the finally block,
			// even if the call throws.
			IntPtr native__this_runIf = JNIEnv.ToLocalJniHandle (_this_runIf);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native__this_runIf);
				__args [1] = new JValue (condition);
				__args [2] = new JValue (block);
				// TransferLocalRef gives the returned local reference to the wrapper, so it is not
				// deleted here.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallStaticObjectMethod (class_ref, id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native__this_runIf);
			}
		}
	}
}
