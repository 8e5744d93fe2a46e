/*
 * Wraps the Java class com.selrania.metrics.metric.Duration so that managed code can create one
 * and read its tags, value, value type and unit. Every member finds the Java class through
 * class_ref. It looks up its JNI method ID once into a static field, then calls the Java object
 * held in Handle. The constructor builds the Java instance from converted arguments and frees its
 * temporary local references afterwards. The getters wrap each returned Java reference in a
 * managed object that takes ownership of it.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;
using MetricsManager = Com.Selrania.Metrics.MetricsManager;
using Com.Selrania.Metrics.Persistence;
using Java.Interop;
using Java.Lang;
using Java.Util;

namespace Com.Selrania.Metrics.Metric {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Duration']"
	[global::Android.Runtime.Register ("com/selrania/metrics/metric/Duration", DoNotGenerateAcw=true)]
	public sealed class Duration : global::Com.Selrania.Metrics.Metric.Metric {

		/// <summary>
		/// Hides the inherited cache so that Duration keeps a handle to its own Java class, which
		/// FindClass fills in on first access and reuses afterwards.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/metric/Duration", ref java_class_handle);
			}
		}

		/// <summary>
		/// These two overrides tell the Java.Lang.Object base which Java class and which managed
		/// type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof(global::Com.Selrania.Metrics.Metric.Duration); }
		}

		/// <summary>
		/// Wraps a Java Duration reference that already exists; transfer tells the base whether it
		/// takes over that reference or leaves it with the caller.
		/// </summary>
		internal Duration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Duration']/constructor[@name='Duration' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[4][@type='float']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", "")]
		public unsafe Duration (string name, string attributes, global::System.Collections.Generic.IDictionary<string, string> tags, float priority) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor already attached a Java object, nothing more is created
			// here, so one managed object never ends up with two Java peers.
			if (Handle != IntPtr.Zero)
				return;

			// The two strings and the tags map become JNI local references here, and they stay
			// valid until the finally block deletes them after the constructor call is done with
			// them.
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_attributes = JNIEnv.NewString (attributes);
			IntPtr native_tags = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (tags);
			try {
				// The stack buffer holds the four arguments in the same order as the constructor
				// signature (String, String, Map, float); changing their order or count breaks the
				// call.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_name);
				__args [1] = new JValue (native_attributes);
				__args [2] = new JValue (native_tags);
				__args [3] = new JValue (priority);
				if (GetType () != typeof (Duration)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", __args);
					return;
				}

				// The constructor ID is resolved on the first construction and reused by every
				// later one.
				if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V");
				// StartCreateInstance allocates the Java object and SetHandle takes over its local
				// reference; FinishCreateInstance then runs the Java constructor on that object
				// with the same arguments.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F, __args);
			} finally {
				// Runs even if construction throws, so all three argument references are released
				// in every case; the created object is left alone because Handle owns it.
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_attributes);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		static IntPtr id_getTags;
#pragma warning disable 0169
		public global::System.Collections.Generic.IDictionary<string, string> Tags {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Duration']/method[@name='getTags' and count(parameter)=0]"
			[Register ("getTags", "()Ljava/util/Map;", "")]
			get {
				// The method ID is looked up on the first read and cached for all later reads.
				if (id_getTags == IntPtr.Zero)
					id_getTags = JNIEnv.GetMethodID (class_ref, "getTags", "()Ljava/util/Map;");
				// TransferLocalRef hands the returned local reference to the JavaDictionary
				// wrapper, which then works on the Java map itself.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getTags), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0169

		static IntPtr id_getValue;
#pragma warning disable 0169, 0649
		public override float Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Duration']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()F", "")]
			get {
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()F");
				// Calls getValue on the wrapped Java object and returns its float as it is.
				return JNIEnv.CallFloatMethod (Handle, id_getValue);
			}
		}
#pragma warning restore 0169, 0649

		static IntPtr id_getValueType;
#pragma warning disable 0169, 0649
		public override global::Com.Selrania.Metrics.MetricsManager.ValueType ValueType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Duration']/method[@name='getValueType' and count(parameter)=0]"
			[Register ("getValueType", "()Lcom/selrania/metrics/MetricsManager$ValueType;", "")]
			get {
				if (id_getValueType == IntPtr.Zero)
					id_getValueType = JNIEnv.GetMethodID (class_ref, "getValueType", "()Lcom/selrania/metrics/MetricsManager$ValueType;");
				// GetObject wraps the returned enum reference and takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueType> (JNIEnv.CallObjectMethod  (Handle, id_getValueType), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0169, 0649

		static IntPtr id_getValueUnit;
#pragma warning disable 0169, 0649
		public override global::Com.Selrania.Metrics.MetricsManager.ValueUnit ValueUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Duration']/method[@name='getValueUnit' and count(parameter)=0]"
			[Register ("getValueUnit", "()Lcom/selrania/metrics/MetricsManager$ValueUnit;", "")]
			get {
				if (id_getValueUnit == IntPtr.Zero)
					id_getValueUnit = JNIEnv.GetMethodID (class_ref, "getValueUnit", "()Lcom/selrania/metrics/MetricsManager$ValueUnit;");
				// Same pattern as ValueType: the ID is cached once and the returned reference is
				// owned by the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueUnit> (JNIEnv.CallObjectMethod  (Handle, id_getValueUnit), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0169, 0649
	}
}
