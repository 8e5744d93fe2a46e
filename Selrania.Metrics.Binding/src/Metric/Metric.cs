/*
 * Wraps the abstract Java class com.selrania.metrics.metric.Metric in both directions. Managed
 * code calls the Java methods through cached method IDs to read the name and start date, to ask
 * whether a metric can be ignored under given settings, and to turn it into a persistence Event.
 * The abstract Value, ValueType and ValueUnit properties are registered with handler getters. So
 * when Java calls getValue, getValueType or getValueUnit on an object backed by a managed
 * subclass, the n_ callbacks find that managed object and return its property. MetricInvoker is
 * the concrete wrapper for a Java Metric with no more specific managed type, and it answers those
 * three properties by calling back into Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using MetricsManager = Com.Selrania.Metrics.MetricsManager;
using Com.Selrania.Metrics.Persistence;
using Java.Interop;
using Java.Lang;
using Java.Util;

namespace Com.Selrania.Metrics.Metric {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']"
	[global::Android.Runtime.Register ("com/selrania/metrics/metric/Metric", DoNotGenerateAcw=true)]
	public abstract class Metric : global::Java.Lang.Object {

		/// <summary>
		/// Caches the Java class reference, which FindClass fills in on the first use of class_ref;
		/// Duration hides it with its own cache.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/metric/Metric", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the Java.Lang.Object base which Java class this wrapper represents; ThresholdType
		/// further down gives the matching managed type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

#pragma warning disable 0169, 0649
		static IntPtr id_getName;
		public string Name {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getName' and count(parameter)=0]"
			[Register ("getName", "()Ljava/lang/String;", "")]
			get {
				// The method ID is resolved on the first read and reused afterwards.
				if (id_getName == IntPtr.Zero)
					id_getName = JNIEnv.GetMethodID (class_ref, "getName", "()Ljava/lang/String;");
				// GetString turns the returned Java string into a managed string and, because of
				// TransferLocalRef, releases the local reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getName), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0169, 0649

		static IntPtr id_getStartDate;
		public global::Java.Util.Date StartDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getStartDate' and count(parameter)=0]"
			[Register ("getStartDate", "()Ljava/util/Date;", "")]
			get {
				if (id_getStartDate == IntPtr.Zero)
					id_getStartDate = JNIEnv.GetMethodID (class_ref, "getStartDate", "()Ljava/util/Date;");
				// Wraps the returned java.util.Date as a managed Java.Util.Date and takes over the
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (JNIEnv.CallObjectMethod  (Handle, id_getStartDate), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the delegate that Java calls for getValue; keeping it in a static field keeps it
		/// alive for as long as Java may call it.
		/// </summary>
		static Delegate cb_getValue;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Value names this method; it creates the delegate on the first
		/// request and returns the same instance every time after that.
		/// </summary>
		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetValue);
			return cb_getValue;
		}

		/// <summary>
		/// Java enters here when getValue is called on an object whose implementation is managed.
		/// The method finds the managed peer for native__this and returns its Value. It uses
		/// DoNotTransfer because the reference belongs to the caller's JNI frame, not to this
		/// method.
		/// </summary>
		static float n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Metric.Metric __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Metric.Metric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Value;
		}
#pragma warning restore 0169

		static Delegate cb_getValueType;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy, cached creation as GetGetValueHandler, here for getValueType.
		/// </summary>
		static Delegate GetGetValueTypeHandler ()
		{
			if (cb_getValueType == null)
				cb_getValueType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetValueType);
			return cb_getValueType;
		}

		/// <summary>
		/// Follows the same path as n_GetValue, but ValueType is a Java object, so the result goes
		/// back as a new local JNI handle that Java receives as the return value.
		/// </summary>
		static IntPtr n_GetValueType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Metric.Metric __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Metric.Metric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ValueType);
		}
#pragma warning restore 0169

		static Delegate cb_getValueUnit;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy, cached creation as GetGetValueHandler, here for getValueUnit.
		/// </summary>
		static Delegate GetGetValueUnitHandler ()
		{
			if (cb_getValueUnit == null)
				cb_getValueUnit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetValueUnit);
			return cb_getValueUnit;
		}

		/// <summary>
		/// Returns ValueUnit to Java as a local reference, in the same way as n_GetValueType.
		/// </summary>
		static IntPtr n_GetValueUnit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Metric.Metric __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Metric.Metric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ValueUnit);
		}
#pragma warning restore 0169

		/// <summary>
		/// Subclasses supply the value; through the connector name GetGetValueHandler, Java calls
		/// to getValue reach a managed override.
		/// </summary>
		public abstract float Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()F", "GetGetValueHandler")]
			get;
		}

		/// <summary>
		/// Overridable from managed code; Java calls to getValueType arrive through
		/// GetGetValueTypeHandler.
		/// </summary>
		public abstract global::Com.Selrania.Metrics.MetricsManager.ValueType ValueType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getValueType' and count(parameter)=0]"
			[Register ("getValueType", "()Lcom/selrania/metrics/MetricsManager$ValueType;", "GetGetValueTypeHandler")]
			get;
		}

		/// <summary>
		/// Overridable from managed code; Java calls to getValueUnit arrive through
		/// GetGetValueUnitHandler.
		/// </summary>
		public abstract global::Com.Selrania.Metrics.MetricsManager.ValueUnit ValueUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getValueUnit' and count(parameter)=0]"
			[Register ("getValueUnit", "()Lcom/selrania/metrics/MetricsManager$ValueUnit;", "GetGetValueUnitHandler")]
			get;
		}

		protected override global::System.Type ThresholdType {
			get { return typeof(global::Com.Selrania.Metrics.Metric.Metric); }
		}

		/// <summary>
		/// Used to wrap a Java reference that already exists; Duration and MetricInvoker pass
		/// theirs through here.
		/// </summary>
		protected Metric (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/constructor[@name='Metric' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[4][@type='float']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", "")]
		public unsafe Metric (string name, string attributes, global::System.Collections.Generic.IDictionary<string, string> tags, float priority) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the base construction already attached a Java object.
			if (Handle != IntPtr.Zero)
				return;

			// These argument references are deleted in the finally block once the constructor call
			// has finished, however it ends.
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_attributes = JNIEnv.NewString (attributes);
			IntPtr native_tags = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (tags);
			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_name);
				__args [1] = new JValue (native_attributes);
				__args [2] = new JValue (native_tags);
				__args [3] = new JValue (priority);
				// Metric is abstract, so every managed instance is a subclass. Creation goes
				// through the runtime type and the signature, so the Java object is made for that
				// subclass, and FinishCreateInstance then runs the constructor on it.
				if (GetType () != typeof (Metric)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", __args);
					return;
				}

				if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F, __args);
			} finally {
				// Always releases the three argument references; the new object is kept because
				// Handle owns it.
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_attributes);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		static IntPtr id_canBeIgnored_Lcom_selrania_metrics_MetricsSettings_;
#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='canBeIgnored' and count(parameter)=1 and parameter[1][@type='com.selrania.metrics.MetricsSettings']]"
		[Register ("canBeIgnored", "(Lcom/selrania/metrics/MetricsSettings;)Z", "")]
		public unsafe bool CanBeIgnored (global::Com.Selrania.Metrics.MetricsSettings metricsSettings)
		{
			// The method ID is cached after the first call.
			if (id_canBeIgnored_Lcom_selrania_metrics_MetricsSettings_ == IntPtr.Zero)
				id_canBeIgnored_Lcom_selrania_metrics_MetricsSettings_ = JNIEnv.GetMethodID (class_ref, "canBeIgnored", "(Lcom/selrania/metrics/MetricsSettings;)Z");
			// Passes the settings object as its JNI reference in a one-element argument buffer;
			// the Java boolean comes back as a C# bool.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (metricsSettings);
			return JNIEnv.CallBooleanMethod (Handle, id_canBeIgnored_Lcom_selrania_metrics_MetricsSettings_, __args);
		}
#pragma warning restore 0169

		static IntPtr id_toEvent;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='toEvent' and count(parameter)=0]"
		[Register ("toEvent", "()Lcom/selrania/metrics/persistence/Event;", "")]
		public global::Com.Selrania.Metrics.Persistence.Event ToEvent ()
		{
			// Resolved once, on the first conversion.
			if (id_toEvent == IntPtr.Zero)
				id_toEvent = JNIEnv.GetMethodID (class_ref, "toEvent", "()Lcom/selrania/metrics/persistence/Event;");
			// GetObject wraps the returned Java Event as a managed Event, which takes over the
			// local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event> (JNIEnv.CallObjectMethod  (Handle, id_toEvent), JniHandleOwnership.TransferLocalRef);
		}

	}

	/// <summary>
	/// Registered under the same Java class name as Metric, so a Java Metric reference with no more
	/// specific managed type can still be wrapped as a concrete object.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/metrics/metric/Metric", DoNotGenerateAcw=true)]
	internal class MetricInvoker : Metric {

		/// <summary>
		/// Only wraps references that already exist; it has no constructor that creates a Java
		/// object.
		/// </summary>
		public MetricInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Reports MetricInvoker as the managed type to the base class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof(MetricInvoker); }
		}

		/// <summary>
		/// A separate ID cache, resolved against Metric's class, so calls reach whichever Java
		/// subclass the wrapped object belongs to.
		/// </summary>
		static IntPtr id_getValue;
#pragma warning disable 0169, 0649
		public override float Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()F", "GetGetValueHandler")]
			get {
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()F");
				// CallFloatMethod dispatches virtually, so the getValue of the actual Java
				// subclass runs.
				return JNIEnv.CallFloatMethod (Handle, id_getValue);
			}
		}
#pragma warning restore 0169, 0649

		static IntPtr id_getValueType;
#pragma warning disable 0169, 0649
		public override global::Com.Selrania.Metrics.MetricsManager.ValueType ValueType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getValueType' and count(parameter)=0]"
			[Register ("getValueType", "()Lcom/selrania/metrics/MetricsManager$ValueType;", "GetGetValueTypeHandler")]
			get {
				if (id_getValueType == IntPtr.Zero)
					id_getValueType = JNIEnv.GetMethodID (class_ref, "getValueType", "()Lcom/selrania/metrics/MetricsManager$ValueType;");
				// GetObject wraps the returned ValueType and takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueType> (JNIEnv.CallObjectMethod  (Handle, id_getValueType), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0169, 0649

		static IntPtr id_getValueUnit;
#pragma warning disable 0169, 0649
		public override global::Com.Selrania.Metrics.MetricsManager.ValueUnit ValueUnit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.metric']/class[@name='Metric']/method[@name='getValueUnit' and count(parameter)=0]"
			[Register ("getValueUnit", "()Lcom/selrania/metrics/MetricsManager$ValueUnit;", "GetGetValueUnitHandler")]
			get {
				if (id_getValueUnit == IntPtr.Zero)
					id_getValueUnit = JNIEnv.GetMethodID (class_ref, "getValueUnit", "()Lcom/selrania/metrics/MetricsManager$ValueUnit;");
				// GetObject wraps the returned ValueUnit and takes over the local reference, as
				// ValueType does.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueUnit> (JNIEnv.CallObjectMethod  (Handle, id_getValueUnit), JniHandleOwnership.TransferLocalRef);
			}
		}
#pragma warning restore 0169, 0649

	}
}
