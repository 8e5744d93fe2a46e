/*
 * Wraps a Java metrics manager class and its nested types so .NET code can call them through JNI.
 * Each wrapper finds its Java class and each method or field ID on first use, keeps them in static
 * or instance fields, and then forwards calls on the Java object's Handle. .NET strings become
 * temporary Java strings, and Java results come back as .NET strings, arrays or wrapper objects.
 * Events travel both ways: Start, End and Cancel hand an IEvent to Java, and when that IEvent is a
 * .NET object, Java reads its names and priority through the n_ callbacks in IEventInvoker.
 * ValueType and ValueUnit mirror Java enums, and WrappedEvent pairs a persistence Meta with an
 * Event.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using Java.Lang;

namespace Com.Selrania.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']"
	[global::Android.Runtime.Register ("com/selrania/metrics/MetricsManager", DoNotGenerateAcw=true)]
	public sealed class MetricsManager : global::Java.Lang.Object {
		/// <summary>
		/// The only constructor adopts an existing Java reference. The transfer argument tells the
		/// base class whether it now owns a local or global reference or must leave it alone.
		/// Because the constructor is internal, only code in this assembly or the runtime, when it
		/// wraps a Java object handed to .NET, can create a MetricsManager.
		/// </summary>
		internal MetricsManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the global reference to the Java class once it is found. FindClass with a ref
		/// argument fills this field on the first read of class_ref and returns the stored value
		/// afterwards, so the lookup by name runs once.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/MetricsManager", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tell the Java.Lang.Object base which Java class and which .NET type this wrapper stands
		/// for. Each nested wrapper below overrides the pair with its own class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsManager); }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/field[@name='EMPTY_ATTRIBUTES']"
		[Register ("EMPTY_ATTRIBUTES")]
		public const string EmptyAttributes = (string) "{}";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/field[@name='MAX_ERROR_RETRY_COUNT']"
		[Register ("MAX_ERROR_RETRY_COUNT")]
		public const int MaxErrorRetryCount = (int) 5;

		// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.Companion']"
		[global::Android.Runtime.Register ("com/selrania/metrics/MetricsManager$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Companion keeps a class cache separate from the outer class's, because it binds the
			/// distinct Java class with the $Companion suffix.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/MetricsManager$Companion", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Companion); }
			}

			/// <summary>
			/// Companion has no public constructor and no members of its own, so a Companion
			/// wrapper only ever exists around a Java instance that is already there.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.selrania.metrics']/interface[@name='MetricsManager.Event']"
		[Register ("com/selrania/metrics/MetricsManager$Event", "", "Com.Selrania.Metrics.MetricsManager/IEventInvoker")]
		public interface IEvent : IJavaObject, IDisposable {

			/// <summary>
			/// Each IEvent getter carries a Register connector that names a static handler in
			/// IEventInvoker. When a .NET class implements IEvent, the runtime uses that handler to
			/// answer the Java call. When the object comes from Java, IEventInvoker calls the Java
			/// method instead.
			/// </summary>
			global::System.String CancelName
			{
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.Event']/method[@name='getCancelName' and count(parameter)=0]"
				[Register ("getCancelName", "()Ljava/lang/String;", "GetGetCancelNameHandler:Com.Selrania.Metrics.MetricsManager/IEventInvoker, SELRANIA.Metrics")]
				get;
			}

			global::System.String DurationName
			{
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.Event']/method[@name='getDurationName' and count(parameter)=0]"
				[Register ("getDurationName", "()Ljava/lang/String;", "GetGetDurationNameHandler:Com.Selrania.Metrics.MetricsManager/IEventInvoker, SELRANIA.Metrics")]
				get;
			}

			global::System.String EndName
			{
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.Event']/method[@name='getEndName' and count(parameter)=0]"
				[Register ("getEndName", "()Ljava/lang/String;", "GetGetEndNameHandler:Com.Selrania.Metrics.MetricsManager/IEventInvoker, SELRANIA.Metrics")]
				get;
			}

			/// <summary>
			/// Priority crosses as a Java float (signature ()F), so there is no reference to create
			/// or release, unlike the string getters around it.
			/// </summary>
			float Priority
			{
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.Event']/method[@name='getPriority' and count(parameter)=0]"
				[Register ("getPriority", "()F", "GetGetPriorityHandler:Com.Selrania.Metrics.MetricsManager/IEventInvoker, SELRANIA.Metrics")]
				get;
			}

			global::System.String StartName
			{
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.Event']/method[@name='getStartName' and count(parameter)=0]"
				[Register ("getStartName", "()Ljava/lang/String;", "GetGetStartNameHandler:Com.Selrania.Metrics.MetricsManager/IEventInvoker, SELRANIA.Metrics")]
				get;
			}
		}

		/// <summary>
		/// Used when the object behind an IEvent is a Java object. It checks the handle's class,
		/// keeps a global reference to that object's concrete class, and calls the Java getters
		/// through method IDs looked up on that class. Its static n_ methods serve the other
		/// direction, letting Java read .NET implementations.
		/// </summary>
		[global::Android.Runtime.Register ("com/selrania/metrics/MetricsManager$Event", DoNotGenerateAcw=true)]
		internal class IEventInvoker : global::Java.Lang.Object, IEvent {
			/// <summary>
			/// Global reference to the wrapped object's own runtime class rather than the
			/// interface, so that GetMethodID below resolves against the class that implements the
			/// methods. It belongs to this instance and is released in Dispose.
			/// </summary>
			IntPtr class_ref;

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IEventInvoker); }
			}

			/// <summary>
			/// Returns the wrapper for a handle typed as IEvent. GetObject looks up or creates the
			/// wrapper and follows transfer for ownership of the handle.
			/// </summary>
			public static IEvent GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IEvent> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle. An object that does not implement
			/// the Java Event interface is refused with an InvalidCastException that names its
			/// actual Java class, and no wrapper is bound to it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.selrania.metrics.MetricsManager.Event"));
				return handle;
			}

			/// <summary>
			/// Deletes this instance's class reference first and then sets the field to zero, so a
			/// second Dispose does not delete it again. base.Dispose then releases the object
			/// handle itself. After this, getters can no longer look up method IDs.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass returns a local reference that is valid only in the current JNI
			/// frame. It is promoted to a global reference for the wrapper's lifetime, and the
			/// local one is deleted at once so repeated construction does not fill the local
			/// reference table.
			/// </summary>
			public IEventInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Creates the delegate for n_GetCancelName once and keeps it in a static field. The
			/// same delegate is handed out on every call and stays reachable while Java may call
			/// it. The Register connector on IEvent.CancelName names this method.
			/// </summary>
			static Delegate cb_getCancelName;
			static Delegate GetGetCancelNameHandler ()
			{
				if (cb_getCancelName == null)
					cb_getCancelName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCancelName);
				return cb_getCancelName;
			}

			/// <summary>
			/// Java calls this when getCancelName is invoked on the Java peer of a .NET IEvent.
			/// DoNotTransfer is used because native__this belongs to the JNI caller. The returned
			/// string is a new Java local reference, which goes to the caller.
			/// </summary>
			static IntPtr n_GetCancelName (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Selrania.Metrics.MetricsManager.IEvent __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.IEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.CancelName);
			}

			/// <summary>
			/// Kept per instance rather than static, because it is looked up on this instance's
			/// class_ref, which can differ from one wrapped object to the next.
			/// </summary>
			IntPtr id_getCancelName;
			public unsafe global::System.String CancelName {
				get {
					if (id_getCancelName == IntPtr.Zero)
						id_getCancelName = JNIEnv.GetMethodID (class_ref, "getCancelName", "()Ljava/lang/String;");
					// CallObjectMethod returns a local reference to a Java string. GetString with
					// TransferLocalRef copies it into a .NET string and deletes the local
					// reference, so nothing is left behind per call. A null Java result gives
					// null.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getCancelName), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same pair as for CancelName, here for getDurationName: a cached delegate for the
			/// runtime and an n_ callback that reads the .NET DurationName.
			/// </summary>
			static Delegate cb_getDurationName;
			static Delegate GetGetDurationNameHandler ()
			{
				if (cb_getDurationName == null)
					cb_getDurationName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDurationName);
				return cb_getDurationName;
			}

			static IntPtr n_GetDurationName (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Selrania.Metrics.MetricsManager.IEvent __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.IEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.DurationName);
			}

			/// <summary>
			/// As with CancelName, the ID is cached per wrapper, and GetString consumes the
			/// returned local string reference.
			/// </summary>
			IntPtr id_getDurationName;
			public unsafe global::System.String DurationName {
				get {
					if (id_getDurationName == IntPtr.Zero)
						id_getDurationName = JNIEnv.GetMethodID (class_ref, "getDurationName", "()Ljava/lang/String;");
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getDurationName), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// EndName follows the same three steps: a cached delegate, a Java-to-.NET callback,
			/// and a .NET-to-Java getter with a per-instance method ID.
			/// </summary>
			static Delegate cb_getEndName;
			static Delegate GetGetEndNameHandler ()
			{
				if (cb_getEndName == null)
					cb_getEndName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEndName);
				return cb_getEndName;
			}

			static IntPtr n_GetEndName (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Selrania.Metrics.MetricsManager.IEvent __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.IEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.EndName);
			}

			IntPtr id_getEndName;
			public unsafe global::System.String EndName {
				get {
					if (id_getEndName == IntPtr.Zero)
						id_getEndName = JNIEnv.GetMethodID (class_ref, "getEndName", "()Ljava/lang/String;");
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getEndName), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The delegate type returns float to match the ()F signature, so no string conversion
			/// happens in either direction.
			/// </summary>
			static Delegate cb_getPriority;
			static Delegate GetGetPriorityHandler ()
			{
				if (cb_getPriority == null)
					cb_getPriority = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetPriority);
				return cb_getPriority;
			}

			/// <summary>
			/// Returns the .NET Priority unchanged; for example, 0.5f goes back to Java as 0.5. A
			/// float has no JNI reference to create or release.
			/// </summary>
			static float n_GetPriority (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Selrania.Metrics.MetricsManager.IEvent __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.IEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Priority;
			}

			IntPtr id_getPriority;
			public unsafe float Priority {
				get {
					if (id_getPriority == IntPtr.Zero)
						id_getPriority = JNIEnv.GetMethodID (class_ref, "getPriority", "()F");
					// CallFloatMethod yields the primitive directly, so unlike the string getters
					// there is no local reference to hand to GetString.
					return JNIEnv.CallFloatMethod  (((global::Java.Lang.Object) this).Handle, id_getPriority);
				}
			}

			/// <summary>
			/// StartName repeats the same pattern: a cached delegate, an n_ callback for .NET
			/// implementations, and a per-instance method ID for Java ones.
			/// </summary>
			static Delegate cb_getStartName;
			static Delegate GetGetStartNameHandler ()
			{
				if (cb_getStartName == null)
					cb_getStartName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStartName);
				return cb_getStartName;
			}

			static IntPtr n_GetStartName (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Selrania.Metrics.MetricsManager.IEvent __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.IEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.StartName);
			}

			IntPtr id_getStartName;
			public unsafe global::System.String StartName {
				get {
					if (id_getStartName == IntPtr.Zero)
						id_getStartName = JNIEnv.GetMethodID (class_ref, "getStartName", "()Ljava/lang/String;");
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getStartName), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static and found once, when the invoker type is initialised. It refers to the Event
			/// interface, and Validate checks handles against it; the instance class_ref above
			/// points to each object's concrete class instead.
			/// </summary>
			private static IntPtr java_class_ref = JNIEnv.FindClass ("com/selrania/metrics/MetricsManager$Event");
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueType']"
		[global::Android.Runtime.Register ("com/selrania/metrics/MetricsManager$ValueType", DoNotGenerateAcw=true)]
		public sealed class ValueType : global::Java.Lang.Enum {

			/// <summary>
			/// The field ID is cached once for the type, but the field's value is not. Each read of
			/// Count goes back to Java.
			/// </summary>
			static IntPtr COUNT_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueType']/field[@name='COUNT']"
			[Register ("COUNT")]
			public static global::Com.Selrania.Metrics.MetricsManager.ValueType Count {
				get {
					if (COUNT_jfieldId == IntPtr.Zero)
						COUNT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COUNT", "Lcom/selrania/metrics/MetricsManager$ValueType;");
					// GetStaticObjectField returns a local reference to the enum constant.
					// GetObject wraps it, and TransferLocalRef lets the wrapper take over and
					// release that reference. A caller reading the constant in a loop can keep the
					// result instead of reading the property each time.
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueType> (JNIEnv.GetStaticObjectField (class_ref, COUNT_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr DURATION_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueType']/field[@name='DURATION']"
			[Register ("DURATION")]
			public static global::Com.Selrania.Metrics.MetricsManager.ValueType Duration {
				get {
					if (DURATION_jfieldId == IntPtr.Zero)
						DURATION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DURATION", "Lcom/selrania/metrics/MetricsManager$ValueType;");
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueType> (JNIEnv.GetStaticObjectField (class_ref, DURATION_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr GAUGE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueType']/field[@name='GAUGE']"
			[Register ("GAUGE")]
			public static global::Com.Selrania.Metrics.MetricsManager.ValueType Gauge {
				get {
					if (GAUGE_jfieldId == IntPtr.Zero)
						GAUGE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GAUGE", "Lcom/selrania/metrics/MetricsManager$ValueType;");
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueType> (JNIEnv.GetStaticObjectField (class_ref, GAUGE_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}
			internal static IntPtr java_class_handle;
			/// <summary>
			/// The new modifier hides the class_ref of the Java.Lang.Enum base, so every lookup in
			/// this type resolves against the ValueType class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/MetricsManager$ValueType", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ValueType); }
			}

			internal ValueType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_getId;
			/// <summary>
			/// Calls the Java getId on this constant. The number is defined on the Java side, and
			/// this property only passes it through.
			/// </summary>
			public int Id {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueType']/method[@name='getId' and count(parameter)=0]"
				[Register ("getId", "()I", "")]
				get {
					// Static, because every constant shares one Java class and therefore one
					// method ID.
					if (id_getId == IntPtr.Zero)
						id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()I");
					return JNIEnv.CallIntMethod (Handle, id_getId);
				}
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/selrania/metrics/MetricsManager$ValueType;", "")]
			public static unsafe global::Com.Selrania.Metrics.MetricsManager.ValueType ValueOf (string p0)
			{
				// The name must match a constant exactly, for example "GAUGE" and not "Gauge". For
				// a Java enum, an unknown name makes valueOf throw IllegalArgumentException, which
				// reaches .NET as an exception.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/selrania/metrics/MetricsManager$ValueType;");
				// The temporary Java string is deleted in the finally block, so it is released
				// even when valueOf throws.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					// The single argument slot lives on the stack, so the call needs no heap
					// allocation.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/selrania/metrics/MetricsManager$ValueType;", "")]
			public static new unsafe global::Com.Selrania.Metrics.MetricsManager.ValueType[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/selrania/metrics/MetricsManager$ValueType;");
				// values returns a new Java array of the constants. GetArray copies it into a .NET
				// array of ValueType wrappers and releases the local array reference, so editing
				// the returned array does not touch Java.
				return (global::Com.Selrania.Metrics.MetricsManager.ValueType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Selrania.Metrics.MetricsManager.ValueType));
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueUnit']"
		[global::Android.Runtime.Register ("com/selrania/metrics/MetricsManager$ValueUnit", DoNotGenerateAcw=true)]
		public sealed class ValueUnit : global::Java.Lang.Enum {

			/// <summary>
			/// Same scheme as ValueType: each field ID is cached once, and each value is fetched
			/// from Java on every read.
			/// </summary>
			static IntPtr RAW_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueUnit']/field[@name='RAW']"
			[Register ("RAW")]
			public static global::Com.Selrania.Metrics.MetricsManager.ValueUnit Raw {
				get {
					if (RAW_jfieldId == IntPtr.Zero)
						RAW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RAW", "Lcom/selrania/metrics/MetricsManager$ValueUnit;");
					// Each read produces a wrapper that adopts a fresh local reference to the RAW
					// constant.
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueUnit> (JNIEnv.GetStaticObjectField (class_ref, RAW_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr SECOND_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueUnit']/field[@name='SECOND']"
			[Register ("SECOND")]
			public static global::Com.Selrania.Metrics.MetricsManager.ValueUnit Second {
				get {
					if (SECOND_jfieldId == IntPtr.Zero)
						SECOND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SECOND", "Lcom/selrania/metrics/MetricsManager$ValueUnit;");
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueUnit> (JNIEnv.GetStaticObjectField (class_ref, SECOND_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}
			internal static IntPtr java_class_handle;
			/// <summary>
			/// Hides the base class_ref so that IDs for ValueUnit resolve against its own Java
			/// class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/MetricsManager$ValueUnit", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ValueUnit); }
			}

			internal ValueUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_getId;
			public int Id {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueUnit']/method[@name='getId' and count(parameter)=0]"
				[Register ("getId", "()I", "")]
				get {
					// The getId method ID is looked up once on the ValueUnit class and shared by
					// all its constants.
					if (id_getId == IntPtr.Zero)
						id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()I");
					return JNIEnv.CallIntMethod (Handle, id_getId);
				}
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueUnit']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/selrania/metrics/MetricsManager$ValueUnit;", "")]
			public static unsafe global::Com.Selrania.Metrics.MetricsManager.ValueUnit ValueOf (string p0)
			{
				// Takes an exact constant name such as "SECOND". The temporary Java string is
				// released in finally even if the lookup throws.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/selrania/metrics/MetricsManager$ValueUnit;");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueUnit> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.ValueUnit']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/selrania/metrics/MetricsManager$ValueUnit;", "")]
			public static new unsafe global::Com.Selrania.Metrics.MetricsManager.ValueUnit[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/selrania/metrics/MetricsManager$ValueUnit;");
				// Copies the Java array of units into a new .NET array of wrappers and releases
				// the local array reference.
				return (global::Com.Selrania.Metrics.MetricsManager.ValueUnit[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Selrania.Metrics.MetricsManager.ValueUnit));
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.WrappedEvent']"
		[global::Android.Runtime.Register ("com/selrania/metrics/MetricsManager$WrappedEvent", DoNotGenerateAcw=true)]
		public sealed class WrappedEvent : global::Java.Lang.Object {
			/// <summary>
			/// Class cache for the WrappedEvent Java class, filled on first use by FindClass.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/MetricsManager$WrappedEvent", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (WrappedEvent); }
			}

			/// <summary>
			/// Adopts an existing Java reference, for example the one returned by Copy below.
			/// </summary>
			internal WrappedEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Constructor method ID, static and looked up on the first construction.
			/// </summary>
			static IntPtr id_ctor_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.WrappedEvent']/constructor[@name='MetricsManager.WrappedEvent' and count(parameter)=2 and parameter[1][@type='com.selrania.metrics.persistence.Meta'] and parameter[2][@type='com.selrania.metrics.persistence.Event']]"
			[Register (".ctor", "(Lcom/selrania/metrics/persistence/Meta;Lcom/selrania/metrics/persistence/Event;)V", "")]
			public unsafe WrappedEvent (global::Com.Selrania.Metrics.Persistence.Meta meta, global::Com.Selrania.Metrics.Persistence.Event e) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle here means the runtime is building this wrapper around a Java
				// object that already exists, so no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// Both arguments are passed as their JNI handles, in the signature's order: Meta
				// first, then Event.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (meta);
				__args [1] = new JValue (e);
				if (((object) this).GetType () != typeof (WrappedEvent)) {
					SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (((object) this).GetType (), "(Lcom/selrania/metrics/persistence/Meta;Lcom/selrania/metrics/persistence/Event;)V", __args),
						JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "(Lcom/selrania/metrics/persistence/Meta;Lcom/selrania/metrics/persistence/Event;)V", __args);
					return;
				}

				// The <init> ID is found once and reused for every later construction.
				if (id_ctor_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_ == IntPtr.Zero)
					id_ctor_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/selrania/metrics/persistence/Meta;Lcom/selrania/metrics/persistence/Event;)V");
				// StartCreateInstance allocates the Java object and binds its handle to this
				// wrapper. FinishCreateInstance then runs the Java constructor with the same
				// arguments, so the wrapper is already registered if that constructor calls back
				// into .NET.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_, __args);
			}

			static IntPtr id_getEvent;
			public unsafe global::Com.Selrania.Metrics.Persistence.Event Event {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.WrappedEvent']/method[@name='getEvent' and count(parameter)=0]"
				[Register ("getEvent", "()Lcom/selrania/metrics/persistence/Event;", "")]
				get {
					// Looks up getEvent once and wraps the returned object, adopting its local
					// reference.
					if (id_getEvent == IntPtr.Zero)
						id_getEvent = JNIEnv.GetMethodID (class_ref, "getEvent", "()Lcom/selrania/metrics/persistence/Event;");
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event> (JNIEnv.CallObjectMethod  (Handle, id_getEvent), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr id_getMeta;
			public unsafe global::Com.Selrania.Metrics.Persistence.Meta Meta {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.WrappedEvent']/method[@name='getMeta' and count(parameter)=0]"
				[Register ("getMeta", "()Lcom/selrania/metrics/persistence/Meta;", "")]
				get {
					// Looks up getMeta once and wraps the returned Meta in the same way.
					if (id_getMeta == IntPtr.Zero)
						id_getMeta = JNIEnv.GetMethodID (class_ref, "getMeta", "()Lcom/selrania/metrics/persistence/Meta;");
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Meta> (JNIEnv.CallObjectMethod  (Handle, id_getMeta), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr id_component1;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.WrappedEvent']/method[@name='component1' and count(parameter)=0]"
			[Register ("component1", "()Lcom/selrania/metrics/persistence/Meta;", "")]
			public unsafe global::Com.Selrania.Metrics.Persistence.Meta Component1 ()
			{
				// component1 has the same return type as getMeta and gives back a Meta wrapper.
				// Component2 below likewise returns an Event.
				if (id_component1 == IntPtr.Zero)
					id_component1 = JNIEnv.GetMethodID (class_ref, "component1", "()Lcom/selrania/metrics/persistence/Meta;");
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Meta> (JNIEnv.CallObjectMethod  (Handle, id_component1), JniHandleOwnership.TransferLocalRef);
			}

			static IntPtr id_component2;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.WrappedEvent']/method[@name='component2' and count(parameter)=0]"
			[Register ("component2", "()Lcom/selrania/metrics/persistence/Event;", "")]
			public unsafe global::Com.Selrania.Metrics.Persistence.Event Component2 ()
			{
				if (id_component2 == IntPtr.Zero)
					id_component2 = JNIEnv.GetMethodID (class_ref, "component2", "()Lcom/selrania/metrics/persistence/Event;");
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event> (JNIEnv.CallObjectMethod  (Handle, id_component2), JniHandleOwnership.TransferLocalRef);
			}

			static IntPtr id_copy_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager.WrappedEvent']/method[@name='copy' and count(parameter)=2 and parameter[1][@type='com.selrania.metrics.persistence.Meta'] and parameter[2][@type='com.selrania.metrics.persistence.Event']]"
			[Register ("copy", "(Lcom/selrania/metrics/persistence/Meta;Lcom/selrania/metrics/persistence/Event;)Lcom/selrania/metrics/MetricsManager$WrappedEvent;", "")]
			public unsafe global::Com.Selrania.Metrics.MetricsManager.WrappedEvent Copy (global::Com.Selrania.Metrics.Persistence.Meta meta, global::Com.Selrania.Metrics.Persistence.Event e)
			{
				// Calls the Java copy with both values and wraps the WrappedEvent it returns,
				// taking over the returned local reference.
				if (id_copy_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_ == IntPtr.Zero)
					id_copy_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_ = JNIEnv.GetMethodID (class_ref, "copy", "(Lcom/selrania/metrics/persistence/Meta;Lcom/selrania/metrics/persistence/Event;)Lcom/selrania/metrics/MetricsManager$WrappedEvent;");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (meta);
				__args [1] = new JValue (e);
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent> (JNIEnv.CallObjectMethod  (Handle, id_copy_Lcom_selrania_metrics_persistence_Meta_Lcom_selrania_metrics_persistence_Event_, __args), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getSessionId;
		static IntPtr id_setSessionId_Ljava_lang_String_;
		public unsafe string SessionId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='getSessionId' and count(parameter)=0]"
			[Register ("getSessionId", "()Ljava/lang/String;", "")]
			get {
				// Resolves getSessionId once and converts the returned Java string to .NET,
				// deleting the local reference.
				if (id_getSessionId == IntPtr.Zero)
					id_getSessionId = JNIEnv.GetMethodID (class_ref, "getSessionId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSessionId), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='setSessionId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setSessionId", "(Ljava/lang/String;)V", "")]
			set {
				if (id_setSessionId_Ljava_lang_String_ == IntPtr.Zero)
					id_setSessionId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSessionId", "(Ljava/lang/String;)V");
				// The .NET value is copied into a temporary Java string that only lives for this
				// call. The finally block deletes it even if setSessionId throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					JNIEnv.CallVoidMethod  (Handle, id_setSessionId_Ljava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr id_getSettings;
		static IntPtr id_setSettings_Lcom_selrania_metrics_MetricsSettings_;
		public unsafe global::Com.Selrania.Metrics.MetricsSettings Settings {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='getSettings' and count(parameter)=0]"
			[Register ("getSettings", "()Lcom/selrania/metrics/MetricsSettings;", "")]
			get {
				// Wraps the returned settings object and takes over its local reference.
				if (id_getSettings == IntPtr.Zero)
					id_getSettings = JNIEnv.GetMethodID (class_ref, "getSettings", "()Lcom/selrania/metrics/MetricsSettings;");
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsSettings> (JNIEnv.CallObjectMethod (Handle, id_getSettings), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='setSettings' and count(parameter)=1 and parameter[1][@type='com.selrania.metrics.MetricsSettings']]"
			[Register ("setSettings", "(Lcom/selrania/metrics/MetricsSettings;)V", "")]
			set {
				if (id_setSettings_Lcom_selrania_metrics_MetricsSettings_ == IntPtr.Zero)
					id_setSettings_Lcom_selrania_metrics_MetricsSettings_ = JNIEnv.GetMethodID (class_ref, "setSettings", "(Lcom/selrania/metrics/MetricsSettings;)V");
				// The wrapper's own handle is passed as is. No temporary reference is created, so
				// unlike SessionId there is nothing to delete afterwards.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod  (Handle, id_setSettings_Lcom_selrania_metrics_MetricsSettings_, __args);
			}
		}

		/// <summary>
		/// Cancel, End and Start cache their IDs on the outer MetricsManager class, shared by all
		/// instances.
		/// </summary>
		static IntPtr id_cancel_Lcom_selrania_metrics_MetricsManager_Event_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='cancel' and count(parameter)=1 and parameter[1][@type='com.selrania.metrics.MetricsManager.Event']]"
		[Register ("cancel", "(Lcom/selrania/metrics/MetricsManager$Event;)V", "")]
		public unsafe void Cancel (global::Com.Selrania.Metrics.MetricsManager.IEvent e)
		{
			if (id_cancel_Lcom_selrania_metrics_MetricsManager_Event_ == IntPtr.Zero)
				id_cancel_Lcom_selrania_metrics_MetricsManager_Event_ = JNIEnv.GetMethodID (class_ref, "cancel", "(Lcom/selrania/metrics/MetricsManager$Event;)V");
			JValue* __args = stackalloc JValue [1];
			// For a .NET IEvent this passes the handle of its Java peer, so Java reads the event's
			// names through the n_ callbacks in IEventInvoker.
			__args [0] = new JValue (e);
			JNIEnv.CallVoidMethod  (Handle, id_cancel_Lcom_selrania_metrics_MetricsManager_Event_, __args);
		}

		static IntPtr id_count_Lcom_selrania_metrics_metric_Count_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='count' and count(parameter)=1 and parameter[1][@type='com.selrania.metrics.metric.Count']]"
		[Register ("count", "(Lcom/selrania/metrics/metric/Count;)V", "")]
		public unsafe void Count (global::Com.Selrania.Metrics.Metric.Count count)
		{
			// The count method ID is resolved once; the Count wrapper's handle is then passed on
			// each call.
			if (id_count_Lcom_selrania_metrics_metric_Count_ == IntPtr.Zero)
				id_count_Lcom_selrania_metrics_metric_Count_ = JNIEnv.GetMethodID (class_ref, "count", "(Lcom/selrania/metrics/metric/Count;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (count);
			JNIEnv.CallVoidMethod  (Handle, id_count_Lcom_selrania_metrics_metric_Count_, __args);
		}

		static IntPtr id_end_Lcom_selrania_metrics_MetricsManager_Event_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='end' and count(parameter)=1 and parameter[1][@type='com.selrania.metrics.MetricsManager.Event']]"
		[Register ("end", "(Lcom/selrania/metrics/MetricsManager$Event;)V", "")]
		public unsafe void End (global::Com.Selrania.Metrics.MetricsManager.IEvent e)
		{
			if (id_end_Lcom_selrania_metrics_MetricsManager_Event_ == IntPtr.Zero)
				id_end_Lcom_selrania_metrics_MetricsManager_Event_ = JNIEnv.GetMethodID (class_ref, "end", "(Lcom/selrania/metrics/MetricsManager$Event;)V");
			// End sends the same kind of event handle as Start and Cancel, in a single argument
			// slot.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (e);
			JNIEnv.CallVoidMethod  (Handle, id_end_Lcom_selrania_metrics_MetricsManager_Event_, __args);
		}

		static IntPtr id_flush;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='flush' and count(parameter)=0]"
		[Register ("flush", "()V", "")]
		public void Flush ()
		{
			// flush takes no arguments, so it needs no JValue buffer and calls the method directly
			// on Handle.
			if (id_flush == IntPtr.Zero)
				id_flush = JNIEnv.GetMethodID (class_ref, "flush", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_flush);
		}

		static IntPtr id_gauge_Lcom_selrania_metrics_metric_Gauge_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='gauge' and count(parameter)=1 and parameter[1][@type='com.selrania.metrics.metric.Gauge']]"
		[Register ("gauge", "(Lcom/selrania/metrics/metric/Gauge;)V", "")]
		public unsafe void Gauge (global::Com.Selrania.Metrics.Metric.Gauge gauge)
		{
			// Same single-argument pattern as Count, passing the Gauge wrapper's handle.
			if (id_gauge_Lcom_selrania_metrics_metric_Gauge_ == IntPtr.Zero)
				id_gauge_Lcom_selrania_metrics_metric_Gauge_ = JNIEnv.GetMethodID (class_ref, "gauge", "(Lcom/selrania/metrics/metric/Gauge;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (gauge);
			JNIEnv.CallVoidMethod  (Handle, id_gauge_Lcom_selrania_metrics_metric_Gauge_, __args);
		}

		static IntPtr id_start_Lcom_selrania_metrics_MetricsManager_Event_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsManager']/method[@name='start' and count(parameter)=2 and parameter[1][@type='com.selrania.metrics.MetricsManager.Event'] and parameter[2][@type='boolean']]"
		[Register ("start", "(Lcom/selrania/metrics/MetricsManager$Event;Z)V", "")]
		public unsafe void Start (global::Com.Selrania.Metrics.MetricsManager.IEvent e, bool withCustomerCredentials)
		{
			// If two threads both see zero, each looks up the ID and stores it. JNI returns the
			// same ID for the same class and signature, so either store leaves the field correct.
			if (id_start_Lcom_selrania_metrics_MetricsManager_Event_Z == IntPtr.Zero)
				id_start_Lcom_selrania_metrics_MetricsManager_Event_Z = JNIEnv.GetMethodID (class_ref, "start", "(Lcom/selrania/metrics/MetricsManager$Event;Z)V");
			// Two slots are needed: the event handle first, then the flag as a JNI boolean. The
			// order must match the signature (Lcom/selrania/metrics/MetricsManager$Event;Z)V.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (e);
			__args [1] = new JValue (withCustomerCredentials);
			JNIEnv.CallVoidMethod  (Handle, id_start_Lcom_selrania_metrics_MetricsManager_Event_Z, __args);
		}

	}
}
