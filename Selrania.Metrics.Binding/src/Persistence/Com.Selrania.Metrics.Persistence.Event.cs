/*
 * Wraps the Java class com.selrania.metrics.persistence.Event and its nested types so managed code
 * can build, read, copy and convert event records through JNI. Each managed object holds a handle
 * to a Java peer. Each member resolves a Java class and a method or field ID once and caches it in
 * a field. It then packs its arguments into a stack-allocated JValue array, calls across JNI, and
 * turns returned references into strings, dictionaries or wrapper objects. Local references made
 * for string and map arguments are released in finally blocks. EventsConverter and
 * WrappedDate.WrappedDateConverter turn tag maps and WrappedDate values to and from strings, and
 * IEventDaoInvoker links managed code and Java EventDao objects in both directions.
 */
using System;
using System.Collections;

using Android.Runtime;

namespace Com.Selrania.Metrics.Persistence {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']"
	[global::Android.Runtime.Register ("com/selrania/metrics/persistence/Event", DoNotGenerateAcw=true)]
	public sealed class Event : global::Java.Lang.Object {

		/// <summary>
		/// Cache slot for the global class reference that class_ref fills in on first use; zero
		/// means the class has not been looked up yet.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// JNIEnv.FindClass with a ref field looks the class up only while java_class_handle is
		/// zero and then returns the stored reference, so every member below can read class_ref
		/// without repeating the lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/persistence/Event", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports to the Java.Lang.Object base the Java class this wrapper binds; ThresholdType
		/// below gives the matching managed type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Event); }
		}

		/// <summary>
		/// Wraps an existing Java Event reference instead of creating a new object, and the
		/// transfer value says whether this wrapper takes over that reference. GetObject uses this
		/// path when a returned handle needs a managed peer, as in Copy or Companion.Create.
		/// </summary>
		internal Event (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Constructor method ID for the twelve-argument &lt;init&gt;, resolved on the first
		/// construction that creates a Java object from managed code and reused after that.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/constructor[@name='Event' and count(parameter)=12 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='com.selrania.metrics.persistence.Event.WrappedDate'] and parameter[8][@type='java.util.Map'] and parameter[9][@type='float'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='long']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/selrania/metrics/persistence/Event$WrappedDate;Ljava/util/Map;FIIJ)V", "")]
		public unsafe Event (string? contentType, string? contentTransferEncoding, string? contentVersion, string? attributes, string? externalId, string? eventType, global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? wrappedDate, global::System.Collections.Generic.IDictionary<string, string?>? tags, float value, int valueTypeId, int valueUnitId, long id) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes a zero handle, so a nonzero handle here means the Java side is
			// already creating this object and activating its managed peer. Going on would create
			// a second Java instance, so the constructor stops.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Each string argument becomes a new JNI local reference, and each of these must be
			// freed in the finally block below, whether or not the Java constructor throws.
			IntPtr native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			IntPtr native_contentTransferEncoding = global::Android.Runtime.JNIEnv.NewString (contentTransferEncoding);
			IntPtr native_contentVersion = global::Android.Runtime.JNIEnv.NewString (contentVersion);
			IntPtr native_attributes = global::Android.Runtime.JNIEnv.NewString (attributes);
			IntPtr native_externalId = global::Android.Runtime.JNIEnv.NewString (externalId);
			IntPtr native_eventType = global::Android.Runtime.JNIEnv.NewString (eventType);
			// The tags dictionary is passed as a local java.util.Map reference, which the finally
			// block also releases.
			IntPtr native_tags = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (tags);
			try {
				// The twelve slots follow the JNI signature in order. Slots 0 to 5 hold the six
				// strings, 6 the WrappedDate and 7 the Map. Slot 8 is the float value (F), 9 and
				// 10 the two int IDs (I, I), and 11 the long id (J). Reordering slots without
				// changing the signature would hand Java mismatched types.
				JValue* __args = stackalloc JValue [12];
				__args [0] = new JValue (native_contentType);
				__args [1] = new JValue (native_contentTransferEncoding);
				__args [2] = new JValue (native_contentVersion);
				__args [3] = new JValue (native_attributes);
				__args [4] = new JValue (native_externalId);
				__args [5] = new JValue (native_eventType);
				// The WrappedDate goes in by its existing handle, so no local reference is made
				// for it and it is left out of the cleanup list.
				__args [6] = new JValue (wrappedDate);
				__args [7] = new JValue (native_tags);
				__args [8] = new JValue (value);
				__args [9] = new JValue (valueTypeId);
				__args [10] = new JValue (valueUnitId);
				__args [11] = new JValue (id);
				if (GetType () != typeof (Event)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/selrania/metrics/persistence/Event$WrappedDate;Ljava/util/Map;FIIJ)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/selrania/metrics/persistence/Event$WrappedDate;Ljava/util/Map;FIIJ)V", __args);
				} else {
					// Looks up <init> against class_ref on the first construction, and later
					// constructions reuse the cached ID. For example, the first new Event(...)
					// pays for GetMethodID and the second skips it.
					if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ == IntPtr.Zero)
						id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/selrania/metrics/persistence/Event$WrappedDate;Ljava/util/Map;FIIJ)V");
					// StartCreateInstance allocates the Java object without running its
					// constructor, and SetHandle binds it to this wrapper and takes ownership of
					// the local reference. As a result, the handle is in place before any Java
					// constructor code runs.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ, __args),
							JniHandleOwnership.TransferLocalRef);
					// FinishCreateInstance then runs the twelve-argument constructor on the
					// allocated object with the same argument array, so __args must still hold
					// every slot at this point.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ, __args);
				}
			} finally {
				// Runs on success and on failure alike. The JNI local reference table has a fixed
				// capacity, so skipping these deletes would leave up to seven entries behind for
				// every construction.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentTransferEncoding);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentVersion);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_attributes);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_externalId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventType);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		/// <summary>
		/// Method ID for getAttributes, cached on first read. The getters below share this shape:
		/// they resolve the ID once against class_ref, call the method on this wrapper's handle,
		/// and convert the result by its return type.
		/// </summary>
		static IntPtr id_getAttributes;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getAttributes' and count(parameter)=0]"
		public string? Attributes
		{
			[Register ("getAttributes", "()Ljava/lang/String;", "")]
			get {
				// Zero means the ID is not resolved yet; after the first read the same ID is
				// reused for every Event instance.
				if (id_getAttributes == IntPtr.Zero)
					id_getAttributes = JNIEnv.GetMethodID (class_ref, "getAttributes", "()Ljava/lang/String;");
				// GetString with TransferLocalRef reads the returned java.lang.String into a
				// managed string and releases the local reference, and a null Java result comes
				// back as null.
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getAttributes), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for getContentTransferEncoding, the second string in the constructor order; it
		/// uses the same string conversion as Attributes.
		/// </summary>
		static IntPtr id_getContentTransferEncoding;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getContentTransferEncoding' and count(parameter)=0]"
		public string? ContentTransferEncoding
		{
			[Register ("getContentTransferEncoding", "()Ljava/lang/String;", "")]
			get {
				if (id_getContentTransferEncoding == IntPtr.Zero)
					id_getContentTransferEncoding = JNIEnv.GetMethodID (class_ref, "getContentTransferEncoding", "()Ljava/lang/String;");
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getContentTransferEncoding), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for getContentType, the first of the six string parameters that the
		/// constructor and Copy take.
		/// </summary>
		static IntPtr id_getContentType;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getContentType' and count(parameter)=0]"
		public string? ContentType
		{
			[Register ("getContentType", "()Ljava/lang/String;", "")]
			get {
				if (id_getContentType == IntPtr.Zero)
					id_getContentType = JNIEnv.GetMethodID (class_ref, "getContentType", "()Ljava/lang/String;");
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getContentType), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for getContentVersion, the third string in the constructor order.
		/// </summary>
		static IntPtr id_getContentVersion;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getContentVersion' and count(parameter)=0]"
		public string? ContentVersion
		{
			[Register ("getContentVersion", "()Ljava/lang/String;", "")]
			get {
				if (id_getContentVersion == IntPtr.Zero)
					id_getContentVersion = JNIEnv.GetMethodID (class_ref, "getContentVersion", "()Ljava/lang/String;");
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getContentVersion), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for getEventType, the sixth string in the constructor order and the third
		/// argument of Companion.Create.
		/// </summary>
		static IntPtr id_getEventType;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getEventType' and count(parameter)=0]"
		public string? EventType
		{
			[Register ("getEventType", "()Ljava/lang/String;", "")]
			get {
				if (id_getEventType == IntPtr.Zero)
					id_getEventType = JNIEnv.GetMethodID (class_ref, "getEventType", "()Ljava/lang/String;");
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getEventType), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for getExternalId, the fifth constructor string and the second argument of
		/// Companion.Create, after attributes.
		/// </summary>
		static IntPtr id_getExternalId;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getExternalId' and count(parameter)=0]"
		public string? ExternalId
		{
			[Register ("getExternalId", "()Ljava/lang/String;", "")]
			get {
				if (id_getExternalId == IntPtr.Zero)
					id_getExternalId = JNIEnv.GetMethodID (class_ref, "getExternalId", "()Ljava/lang/String;");
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getExternalId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// getId and setId need separate cached IDs because they are distinct Java methods, with
		/// the signatures ()J and (J)V.
		/// </summary>
		static IntPtr id_getId;
		static IntPtr id_setId_J;
		/// <summary>
		/// Among the Event members here, only Id has a setter, so it is the one value this wrapper
		/// can write on an existing Java Event; the other values are exposed read-only.
		/// </summary>
		public unsafe long Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()J", "")]
			get {
				if (id_getId == IntPtr.Zero)
					id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()J");
				// CallLongMethod returns the primitive directly, so there is no reference to
				// release.
				return global::Android.Runtime.JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getId);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='setId' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setId", "(J)V", "")]
			set {
				if (id_setId_J == IntPtr.Zero)
					id_setId_J = JNIEnv.GetMethodID (class_ref, "setId", "(J)V");
				// One slot carries the long for setId, and the stack array avoids a heap
				// allocation on every write.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setId_J, __args);
			}
		}

		/// <summary>
		/// Cached ID for getTags, whose return type is java.util.Map.
		/// </summary>
		static IntPtr id_getTags;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getTags' and count(parameter)=0]"
		public global::System.Collections.Generic.IDictionary<string, string?>? Tags
		{
			[Register ("getTags", "()Ljava/util/Map;", "")]
			get {
				if (id_getTags == IntPtr.Zero)
					id_getTags = JNIEnv.GetMethodID (class_ref, "getTags", "()Ljava/util/Map;");
				// FromJniHandle turns the returned Map into a managed IDictionary and takes
				// ownership of the local reference; Component8 uses the same conversion.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getTags), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for getValue. The float comes back as a primitive, as do the int results of
		/// the two getters after it.
		/// </summary>
		static IntPtr id_getValue;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getValue' and count(parameter)=0]"
		public float Value
		{
			[Register ("getValue", "()F", "")]
			get {
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()F");
				return global::Android.Runtime.JNIEnv.CallFloatMethod (((global::Java.Lang.Object) this).Handle, id_getValue);
			}
		}

		/// <summary>
		/// Cached ID for getValueTypeId, an int getter matching the tenth constructor parameter.
		/// </summary>
		static IntPtr id_getValueTypeId;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getValueTypeId' and count(parameter)=0]"
		public int ValueTypeId
		{
			[Register ("getValueTypeId", "()I", "")]
			get {
				if (id_getValueTypeId == IntPtr.Zero)
					id_getValueTypeId = JNIEnv.GetMethodID (class_ref, "getValueTypeId", "()I");
				return global::Android.Runtime.JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getValueTypeId);
			}
		}

		/// <summary>
		/// Cached ID for getValueUnitId, an int getter matching the eleventh constructor parameter.
		/// </summary>
		static IntPtr id_getValueUnitId;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getValueUnitId' and count(parameter)=0]"
		public int ValueUnitId
		{
			[Register ("getValueUnitId", "()I", "")]
			get {
				if (id_getValueUnitId == IntPtr.Zero)
					id_getValueUnitId = JNIEnv.GetMethodID (class_ref, "getValueUnitId", "()I");
				return global::Android.Runtime.JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getValueUnitId);
			}
		}

		/// <summary>
		/// Cached ID for component1. The numbered ComponentN methods call Java methods of the same
		/// names and convert each result by its return signature. Results 1 to 6 are strings, 7 a
		/// WrappedDate, 8 a Map, 9 a float, 10 and 11 ints and 12 a long, which matches the
		/// constructor's parameter types in order.
		/// </summary>
		static IntPtr id_component1;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Ljava/lang/String;", "")]
		public string? Component1 ()
		{
			if (id_component1 == IntPtr.Zero)
				id_component1 = JNIEnv.GetMethodID (class_ref, "component1", "()Ljava/lang/String;");
			return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component1), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// component10 returns an int (signature ()I), the same type as valueTypeId in the tenth
		/// constructor position.
		/// </summary>
		static IntPtr id_component10;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component10' and count(parameter)=0]"
		[Register ("component10", "()I", "")]
		public int Component10 ()
		{
			if (id_component10 == IntPtr.Zero)
				id_component10 = JNIEnv.GetMethodID (class_ref, "component10", "()I");
			return global::Android.Runtime.JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_component10);
		}

		/// <summary>
		/// component11 also returns ()I, the same type as valueUnitId in the eleventh position.
		/// </summary>
		static IntPtr id_component11;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component11' and count(parameter)=0]"
		[Register ("component11", "()I", "")]
		public int Component11 ()
		{
			if (id_component11 == IntPtr.Zero)
				id_component11 = JNIEnv.GetMethodID (class_ref, "component11", "()I");
			return global::Android.Runtime.JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_component11);
		}

		/// <summary>
		/// component12 returns a long (()J), the type of the twelfth constructor parameter, id.
		/// </summary>
		static IntPtr id_component12;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component12' and count(parameter)=0]"
		[Register ("component12", "()J", "")]
		public long Component12 ()
		{
			if (id_component12 == IntPtr.Zero)
				id_component12 = JNIEnv.GetMethodID (class_ref, "component12", "()J");
			return global::Android.Runtime.JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_component12);
		}

		/// <summary>
		/// component2 through component6 repeat Component1's string conversion, each with its own
		/// cached ID.
		/// </summary>
		static IntPtr id_component2;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component2' and count(parameter)=0]"
		[Register ("component2", "()Ljava/lang/String;", "")]
		public string? Component2 ()
		{
			if (id_component2 == IntPtr.Zero)
				id_component2 = JNIEnv.GetMethodID (class_ref, "component2", "()Ljava/lang/String;");
			return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component2), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_component3;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component3' and count(parameter)=0]"
		[Register ("component3", "()Ljava/lang/String;", "")]
		public string? Component3 ()
		{
			if (id_component3 == IntPtr.Zero)
				id_component3 = JNIEnv.GetMethodID (class_ref, "component3", "()Ljava/lang/String;");
			return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component3), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_component4;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component4' and count(parameter)=0]"
		[Register ("component4", "()Ljava/lang/String;", "")]
		public string? Component4 ()
		{
			if (id_component4 == IntPtr.Zero)
				id_component4 = JNIEnv.GetMethodID (class_ref, "component4", "()Ljava/lang/String;");
			return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component4), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_component5;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component5' and count(parameter)=0]"
		[Register ("component5", "()Ljava/lang/String;", "")]
		public string? Component5 ()
		{
			if (id_component5 == IntPtr.Zero)
				id_component5 = JNIEnv.GetMethodID (class_ref, "component5", "()Ljava/lang/String;");
			return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component5), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_component6;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component6' and count(parameter)=0]"
		[Register ("component6", "()Ljava/lang/String;", "")]
		public string? Component6 ()
		{
			if (id_component6 == IntPtr.Zero)
				id_component6 = JNIEnv.GetMethodID (class_ref, "component6", "()Ljava/lang/String;");
			return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component6), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// component7 returns a WrappedDate through GetObject, which finds or creates the managed
		/// peer for the returned handle and takes over the local reference.
		/// </summary>
		static IntPtr id_component7;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component7' and count(parameter)=0]"
		[Register ("component7", "()Lcom/selrania/metrics/persistence/Event$WrappedDate;", "")]
		public global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? Component7 ()
		{
			if (id_component7 == IntPtr.Zero)
				id_component7 = JNIEnv.GetMethodID (class_ref, "component7", "()Lcom/selrania/metrics/persistence/Event$WrappedDate;");
			return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.WrappedDate> (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component7), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// component8 converts its Map result the same way the Tags getter does.
		/// </summary>
		static IntPtr id_component8;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component8' and count(parameter)=0]"
		[Register ("component8", "()Ljava/util/Map;", "")]
		public global::System.Collections.Generic.IDictionary<string, string?>? Component8 ()
		{
			if (id_component8 == IntPtr.Zero)
				id_component8 = JNIEnv.GetMethodID (class_ref, "component8", "()Ljava/util/Map;");
			return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component8), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// component9 returns a primitive float, with no reference to manage.
		/// </summary>
		static IntPtr id_component9;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='component9' and count(parameter)=0]"
		[Register ("component9", "()F", "")]
		public float Component9 ()
		{
			if (id_component9 == IntPtr.Zero)
				id_component9 = JNIEnv.GetMethodID (class_ref, "component9", "()F");
			return global::Android.Runtime.JNIEnv.CallFloatMethod (((global::Java.Lang.Object) this).Handle, id_component9);
		}

		/// <summary>
		/// Cached ID for copy, whose signature takes the constructor's twelve parameters and
		/// returns an Event.
		/// </summary>
		static IntPtr id_copy_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='copy' and count(parameter)=12 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='com.selrania.metrics.persistence.Event.WrappedDate'] and parameter[8][@type='java.util.Map'] and parameter[9][@type='float'] and parameter[10][@type='int'] and parameter[11][@type='int'] and parameter[12][@type='long']]"
		[Register ("copy", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/selrania/metrics/persistence/Event$WrappedDate;Ljava/util/Map;FIIJ)Lcom/selrania/metrics/persistence/Event;", "")]
		public unsafe global::Com.Selrania.Metrics.Persistence.Event? Copy (string? contentType, string? contentTransferEncoding, string? contentVersion, string? attributes, string? externalId, string? eventType, global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? wrappedDate, global::System.Collections.Generic.IDictionary<string, string?>? tags, float value, int valueTypeId, int valueUnitId, long id)
		{
			// Unlike the constructor, copy is an instance method, so it is invoked on this
			// object's handle and needs no StartCreateInstance and FinishCreateInstance pair.
			if (id_copy_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ == IntPtr.Zero)
				id_copy_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ = JNIEnv.GetMethodID (class_ref, "copy", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/selrania/metrics/persistence/Event$WrappedDate;Ljava/util/Map;FIIJ)Lcom/selrania/metrics/persistence/Event;");
			// Argument conversion matches the constructor: six string local references and one Map
			// local reference, all released in the finally block.
			IntPtr native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
			IntPtr native_contentTransferEncoding = global::Android.Runtime.JNIEnv.NewString (contentTransferEncoding);
			IntPtr native_contentVersion = global::Android.Runtime.JNIEnv.NewString (contentVersion);
			IntPtr native_attributes = global::Android.Runtime.JNIEnv.NewString (attributes);
			IntPtr native_externalId = global::Android.Runtime.JNIEnv.NewString (externalId);
			IntPtr native_eventType = global::Android.Runtime.JNIEnv.NewString (eventType);
			IntPtr native_tags = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (tags);
			try {
				// Slot order again follows the signature, ending with F, I, I, J for value,
				// valueTypeId, valueUnitId and id.
				JValue* __args = stackalloc JValue [12];
				__args [0] = new JValue (native_contentType);
				__args [1] = new JValue (native_contentTransferEncoding);
				__args [2] = new JValue (native_contentVersion);
				__args [3] = new JValue (native_attributes);
				__args [4] = new JValue (native_externalId);
				__args [5] = new JValue (native_eventType);
				__args [6] = new JValue (wrappedDate);
				__args [7] = new JValue (native_tags);
				__args [8] = new JValue (value);
				__args [9] = new JValue (valueTypeId);
				__args [10] = new JValue (valueUnitId);
				__args [11] = new JValue (id);
				// GetObject with TransferLocalRef wraps the returned reference as an Event and
				// takes over that local reference. A zero handle yields null, which the Event?
				// return type allows.
				global::Com.Selrania.Metrics.Persistence.Event __result = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_copy_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_selrania_metrics_persistence_Event_WrappedDate_Ljava_util_Map_FIIJ, __args), JniHandleOwnership.TransferLocalRef);
				return __result;
			} finally {
				// These deletes cover only the references this method created; the returned
				// reference already belongs to the wrapper from GetObject.
				JNIEnv.DeleteLocalRef (native_contentType);
				JNIEnv.DeleteLocalRef (native_contentTransferEncoding);
				JNIEnv.DeleteLocalRef (native_contentVersion);
				JNIEnv.DeleteLocalRef (native_attributes);
				JNIEnv.DeleteLocalRef (native_externalId);
				JNIEnv.DeleteLocalRef (native_eventType);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		/// <summary>
		/// Cached ID for getWrappedDate. It is exposed as a method rather than a property and
		/// converts its result the same way Component7 does.
		/// </summary>
		static IntPtr id_getWrappedDate;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/method[@name='getWrappedDate' and count(parameter)=0]"
		[Register ("getWrappedDate", "()Lcom/selrania/metrics/persistence/Event$WrappedDate;", "")]
		public global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? GetWrappedDate ()
		{
			if (id_getWrappedDate == IntPtr.Zero)
				id_getWrappedDate = JNIEnv.GetMethodID (class_ref, "getWrappedDate", "()Lcom/selrania/metrics/persistence/Event$WrappedDate;");
			return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.WrappedDate> (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getWrappedDate), JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/interface[@name='Event.EventDao']"
		[Register ("com/selrania/metrics/persistence/Event$EventDao", "", "Com.Selrania.Metrics.Persistence.Event/IEventDaoInvoker")]
		public interface IEventDao : global::Com.Selrania.Metrics.Persistence.IBaseDao {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/interface[@name='Event.EventDao']/method[@name='removeFirst' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("removeFirst", "(J)V", "GetRemoveFirst_JHandler:Com.Selrania.Metrics.Persistence.Event/IEventDaoInvoker, SELRANIA.Metrics")]
			void RemoveFirst (long p0);

		}

		/// <summary>
		/// Invoker that lets managed code call a Java object implementing Event$EventDao. The
		/// interface's Register attribute names this class, so IEventDao references coming from
		/// Java are wrapped in it.
		/// </summary>
		[Register ("com/selrania/metrics/persistence/Event$EventDao", DoNotGenerateAcw=true)]
		internal class IEventDaoInvoker : global::Java.Lang.Object, IEventDao {
			/// <summary>
			/// Per-instance global reference to the runtime class of the wrapped object, not to the
			/// interface. The method IDs below are resolved against it, so each invoker keeps its
			/// own IDs.
			/// </summary>
			IntPtr class_ref;

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IEventDaoInvoker); }
			}

			/// <summary>
			/// Resolves a handle to an IEventDao, reusing the managed peer when one is registered
			/// and otherwise creating a wrapper; the new keyword hides the base GetObject.
			/// </summary>
			public static new IEventDao? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IEventDao> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base constructor call, so a handle of the wrong Java type fails
			/// before the wrapper takes it over. A handle to a java.lang.String, for example,
			/// throws InvalidCastException with a message naming the object's class and
			/// com.selrania.metrics.persistence.Event.EventDao.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.selrania.metrics.persistence.Event.EventDao"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference before the base dispose releases the object
			/// handle. It then sets the field to zero so that a second Dispose skips the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs first through the base call. The body then gets the object's class as
			/// a local reference, promotes it to a global reference that lives as long as this
			/// invoker, and drops the local one.
			/// </summary>
			public IEventDaoInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref  = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Global reference to the EventDao interface class, looked up once when the type is
			/// initialised and read only by Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/selrania/metrics/persistence/Event$EventDao");
			/// <summary>
			/// Cached delegate for Java calls into removeFirst; it stays null until the handler is
			/// first requested.
			/// </summary>
			static Delegate? cb_removeFirst_J;
#pragma warning disable 0169
			/// <summary>
			/// Reached by name through the connector string in IEventDao.RemoveFirst's Register
			/// attribute, not by a direct call. JNINativeWrapper.CreateDelegate wraps
			/// n_RemoveFirst_J so managed exceptions are marshalled back instead of escaping into
			/// native code. The delegate is built once and the same one is returned afterwards.
			/// </summary>
			static Delegate GetRemoveFirst_JHandler ()
			{
				if (cb_removeFirst_J == null)
					cb_removeFirst_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_RemoveFirst_J);
				return cb_removeFirst_J;
			}

			/// <summary>
			/// Entry point for Java calls to removeFirst on an object implemented in managed code.
			/// It finds the managed IEventDao for the Java this with DoNotTransfer, because the
			/// Java caller still owns that reference, and passes the long on unchanged.
			/// </summary>
			static void n_RemoveFirst_J (IntPtr jnienv, IntPtr native__this, long p0)
			{
				var __this = global::Java.Lang.Object.GetObject<IEventDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.RemoveFirst (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Instance field, not static, because it is resolved against this invoker's own
			/// class_ref.
			/// </summary>
			IntPtr id_removeFirst_J;
			/// <summary>
			/// Calls removeFirst on the wrapped Java object with the long in the single JValue
			/// slot; the call returns nothing, so no reference is left to release.
			/// </summary>
			public unsafe void RemoveFirst (long p0)
			{
				if (id_removeFirst_J == IntPtr.Zero)
					id_removeFirst_J = JNIEnv.GetMethodID (class_ref, "removeFirst", "(J)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_removeFirst_J, __args);
			}

			/// <summary>
			/// Cached delegate for Java calls into insert, which IEventDao inherits from IBaseDao.
			/// </summary>
			static Delegate? cb_insert_Ljava_lang_Object_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the insert delegate once and reuses it, the same way GetRemoveFirst_JHandler
			/// does.
			/// </summary>
			static Delegate GetInsert_Ljava_lang_Object_Handler ()
			{
				if (cb_insert_Ljava_lang_Object_ == null)
					cb_insert_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long>) n_Insert_Ljava_lang_Object_);
				return cb_insert_Ljava_lang_Object_;
			}

			/// <summary>
			/// Both handles are borrowed with DoNotTransfer. The argument is wrapped as a plain
			/// Java.Lang.Object, and the call goes through IBaseDao, where Insert is declared. The
			/// returned long goes straight back to Java.
			/// </summary>
			static long n_Insert_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				IEventDao __this = global::Java.Lang.Object.GetObject<IEventDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				long __ret = ((global::Com.Selrania.Metrics.Persistence.IBaseDao) __this).Insert (p0);
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Instance-level cached ID for insert, resolved against this invoker's class_ref with
			/// the signature (Ljava/lang/Object;)J.
			/// </summary>
			IntPtr id_insert_Ljava_lang_Object_;
			public unsafe long Insert (global::Java.Lang.Object p0)
			{
				if (id_insert_Ljava_lang_Object_ == IntPtr.Zero)
					id_insert_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "insert", "(Ljava/lang/Object;)J");
				// ToLocalJniHandle makes a local reference for the argument, which is deleted once
				// the call returns.
				IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				long __ret = JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_insert_Ljava_lang_Object_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
				return __ret;
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='Companion']"
		[global::Android.Runtime.Register ("com/selrania/metrics/persistence/Event$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {


			/// <summary>
			/// Cached ID for the companion's create method. It is an instance method, invoked on
			/// the companion object's handle.
			/// </summary>
			static IntPtr id_create_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_util_Date_Ljava_util_Map_FLcom_selrania_metrics_MetricsManager_ValueType_Lcom_selrania_metrics_MetricsManager_ValueUnit_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='Companion']/method[@name='create' and count(parameter)=8 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.util.Date'] and parameter[5][@type='java.util.Map'] and parameter[6][@type='float'] and parameter[7][@type='com.selrania.metrics.MetricsManager.ValueType'] and parameter[8][@type='com.selrania.metrics.MetricsManager.ValueUnit']]"
			[Register ("create", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Date;Ljava/util/Map;FLcom/selrania/metrics/MetricsManager$ValueType;Lcom/selrania/metrics/MetricsManager$ValueUnit;)Lcom/selrania/metrics/persistence/Event;", "")]
			public unsafe global::Com.Selrania.Metrics.Persistence.Event? Create (string? attributes, string? externalId, string? eventType, global::Java.Util.Date? date, global::System.Collections.Generic.IDictionary<string, string?>? tags, float value, global::Com.Selrania.Metrics.MetricsManager.ValueType? valueType, global::Com.Selrania.Metrics.MetricsManager.ValueUnit? valueUnit)
			{
				// Resolved against Companion's own class_ref, declared further down in this class.
				// Companion has only the handle-wrapping constructor, so the object this runs on
				// always comes from a Java reference.
				if (id_create_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_util_Date_Ljava_util_Map_FLcom_selrania_metrics_MetricsManager_ValueType_Lcom_selrania_metrics_MetricsManager_ValueUnit_ == IntPtr.Zero)
					id_create_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_util_Date_Ljava_util_Map_FLcom_selrania_metrics_MetricsManager_ValueType_Lcom_selrania_metrics_MetricsManager_ValueUnit_ = JNIEnv.GetMethodID (class_ref, "create", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Date;Ljava/util/Map;FLcom/selrania/metrics/MetricsManager$ValueType;Lcom/selrania/metrics/MetricsManager$ValueUnit;)Lcom/selrania/metrics/persistence/Event;");
				// Three string local references and one Map local reference are made here and
				// released in the finally block. The date, valueType and valueUnit arguments go in
				// by their existing handles and need no cleanup.
				IntPtr native_attributes = global::Android.Runtime.JNIEnv.NewString (attributes);
				IntPtr native_externalId = global::Android.Runtime.JNIEnv.NewString (externalId);
				IntPtr native_eventType = global::Android.Runtime.JNIEnv.NewString (eventType);
				IntPtr native_tags = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (tags);
				try {
					// The eight slots follow the create signature: three strings, the Date, the
					// Map, the float (F), then the ValueType and ValueUnit objects.
					JValue* __args = stackalloc JValue [8];
					__args [0] = new JValue (native_attributes);
					__args [1] = new JValue (native_externalId);
					__args [2] = new JValue (native_eventType);
					__args [3] = new JValue (date);
					__args [4] = new JValue (native_tags);
					__args [5] = new JValue (value);
					__args [6] = new JValue (valueType);
					__args [7] = new JValue (valueUnit);
					// The returned Event is wrapped through GetObject, which takes over the local
					// reference.
					global::Com.Selrania.Metrics.Persistence.Event __result = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_create_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_util_Date_Ljava_util_Map_FLcom_selrania_metrics_MetricsManager_ValueType_Lcom_selrania_metrics_MetricsManager_ValueUnit_, __args), JniHandleOwnership.TransferLocalRef);
					return __result;
				} finally {
					JNIEnv.DeleteLocalRef (native_attributes);
					JNIEnv.DeleteLocalRef (native_externalId);
					JNIEnv.DeleteLocalRef (native_eventType);
					JNIEnv.DeleteLocalRef (native_tags);
				}
			}

			/// <summary>
			/// Class cache for Event$Companion, separate from Event's own cache, because each
			/// nested wrapper binds a distinct Java class.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/persistence/Event$Companion", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Companion); }
			}

			/// <summary>
			/// The only constructor Companion has: it wraps an existing Java reference.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='EventsConverter']"
		[global::Android.Runtime.Register ("com/selrania/metrics/persistence/Event$EventsConverter", DoNotGenerateAcw=true)]
		public sealed class EventsConverter : global::Java.Lang.Object {
			/// <summary>
			/// Cache slot for the static field ID of EventsConverter's INSTANCE.
			/// </summary>
			static IntPtr INSTANCE_jfieldId;
			// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='EventsConverter']/field[@name='INSTANCE']"
			[Register ("INSTANCE")]
			public static global::Com.Selrania.Metrics.Persistence.Event.EventsConverter? Instance {
				// Each read fetches the static INSTANCE field again and wraps it; only the field
				// ID is cached, not the object.
				get {
					if (INSTANCE_jfieldId == IntPtr.Zero)
						INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lcom/selrania/metrics/persistence/Event$EventsConverter;");
					return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.EventsConverter> (JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached static method ID for convertToDatabaseValue, which takes a Map and returns a
			/// String.
			/// </summary>
			static IntPtr id_convertToDatabaseValue_Ljava_util_Map_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='EventsConverter']/method[@name='convertToDatabaseValue' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
			[Register ("convertToDatabaseValue", "(Ljava/util/Map;)Ljava/lang/String;", "")]
			public static unsafe string? ConvertToDatabaseValue (global::System.Collections.Generic.IDictionary<string, string?>? extras)
			{
				// GetStaticMethodID and CallStaticObjectMethod target the class itself, so these
				// converter methods need no EventsConverter instance and never read Instance.
				if (id_convertToDatabaseValue_Ljava_util_Map_ == IntPtr.Zero)
					id_convertToDatabaseValue_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "convertToDatabaseValue", "(Ljava/util/Map;)Ljava/lang/String;");
				// The extras dictionary becomes a local Map reference, released in finally even if
				// the Java method throws.
				IntPtr native_extras = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (extras);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_extras);
					string? __ret = global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallStaticObjectMethod  (class_ref, id_convertToDatabaseValue_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_extras);
				}
			}

			/// <summary>
			/// Cached static method ID for convertToEntityProperty, the reverse direction: String
			/// in, Map out.
			/// </summary>
			static IntPtr id_convertToEntityProperty_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='EventsConverter']/method[@name='convertToEntityProperty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("convertToEntityProperty", "(Ljava/lang/String;)Ljava/util/Map;", "")]
			public static unsafe global::System.Collections.Generic.IDictionary<string, string?>? ConvertToEntityProperty (string? @string)
			{
				if (id_convertToEntityProperty_Ljava_lang_String_ == IntPtr.Zero)
					id_convertToEntityProperty_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "convertToEntityProperty", "(Ljava/lang/String;)Ljava/util/Map;");
				// The @string parameter becomes a local string reference freed in finally, and the
				// returned Map is converted with FromJniHandle, which takes over its reference.
				IntPtr native_string = global::Android.Runtime.JNIEnv.NewString (@string);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_string);
					global::System.Collections.Generic.IDictionary<string, string?>? __ret = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (global::Android.Runtime.JNIEnv.CallStaticObjectMethod  (class_ref, id_convertToEntityProperty_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_string);
				}
			}

			/// <summary>
			/// Class cache for Event$EventsConverter, filled the first time class_ref is read.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/persistence/Event$EventsConverter", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (EventsConverter); }
			}

			internal EventsConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']"
		[global::Android.Runtime.Register ("com/selrania/metrics/persistence/Event$WrappedDate", DoNotGenerateAcw=true)]
		public sealed class WrappedDate : global::Java.Lang.Object {


			/// <summary>
			/// Constructor ID for WrappedDate's one-string &lt;init&gt;, resolved on first use.
			/// </summary>
			static IntPtr id_ctor_Ljava_lang_String_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/constructor[@name='Event.WrappedDate' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe WrappedDate (string? value) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero handle means the Java side is already activating this managed peer, so
				// no second Java object is created.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// The string argument's local reference is freed in finally after construction,
				// whether it succeeds or throws.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () != typeof (WrappedDate)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "(Ljava/lang/String;)V", __args);
					} else {
						// Same two-step creation as Event's constructor, here with the one-slot
						// signature (Ljava/lang/String;)V.
						if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
							id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
					}
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}

			/// <summary>
			/// WrappedDate keeps its own getValue ID, separate from Event's id_getValue, because
			/// each class holds its own statics; the two differ in return type, String here and
			/// float on Event.
			/// </summary>
			static IntPtr id_getValue;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/method[@name='getValue' and count(parameter)=0]"
			public string? Value
			{
				[Register ("getValue", "()Ljava/lang/String;", "")]
				get {
					if (id_getValue == IntPtr.Zero)
						id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()Ljava/lang/String;");
					return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getValue), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// component1 has the same signature as getValue, ()Ljava/lang/String;, and converts
			/// its result the same way.
			/// </summary>
			static IntPtr id_component1;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/method[@name='component1' and count(parameter)=0]"
			[Register ("component1", "()Ljava/lang/String;", "")]
			public string? Component1 ()
			{
				if (id_component1 == IntPtr.Zero)
					id_component1 = JNIEnv.GetMethodID (class_ref, "component1", "()Ljava/lang/String;");
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_component1), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Cached ID for copy, which takes one string and returns a WrappedDate wrapper through
			/// GetObject.
			/// </summary>
			static IntPtr id_copy_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("copy", "(Ljava/lang/String;)Lcom/selrania/metrics/persistence/Event$WrappedDate;", "")]
			public unsafe global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? Copy (string? value)
			{
				if (id_copy_Ljava_lang_String_ == IntPtr.Zero)
					id_copy_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "copy", "(Ljava/lang/String;)Lcom/selrania/metrics/persistence/Event$WrappedDate;");
				// The local string reference is freed in finally once the call returns or throws.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? __ret = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.WrappedDate> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_copy_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			/// <summary>
			/// Class cache for Event$WrappedDate, shared by the constructor, the getters and copy.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/persistence/Event$WrappedDate", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (WrappedDate); }
			}

			/// <summary>
			/// Handle-wrapping constructor, used when Java hands back a WrappedDate, as from
			/// Component7, GetWrappedDate or the converter.
			/// </summary>
			internal WrappedDate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/class[@name='WrappedDateConverter']"
			[global::Android.Runtime.Register ("com/selrania/metrics/persistence/Event$WrappedDate$WrappedDateConverter", DoNotGenerateAcw=true)]
			public sealed class WrappedDateConverter : global::Java.Lang.Object {
				/// <summary>
				/// Cache slot for the static field ID of WrappedDateConverter's INSTANCE.
				/// </summary>
				static IntPtr INSTANCE_jfieldId;
				// Metadata.xml XPath field reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/class[@name='WrappedDateConverter']/field[@name='INSTANCE']"
				[Register ("INSTANCE")]
				public static global::Com.Selrania.Metrics.Persistence.Event.WrappedDate.WrappedDateConverter? Instance {
					// As with EventsConverter.Instance, the field is read on every access and only
					// its ID is cached.
					get {
						if (INSTANCE_jfieldId == IntPtr.Zero)
							INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lcom/selrania/metrics/persistence/Event$WrappedDate$WrappedDateConverter;");
						return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.WrappedDate.WrappedDateConverter> (JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId), JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Cached static method ID for convertToDatabaseValue: WrappedDate in, String out.
				/// </summary>
				static IntPtr id_convertToDatabaseValue_Lcom_selrania_metrics_persistence_Event_WrappedDate_;
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/class[@name='WrappedDateConverter']/method[@name='convertToDatabaseValue' and count(parameter)=1 and parameter[1][@type='com.selrania.metrics.persistence.Event.WrappedDate']]"
				[Register ("convertToDatabaseValue", "(Lcom/selrania/metrics/persistence/Event$WrappedDate;)Ljava/lang/String;", "")]
				public static unsafe string? ConvertToDatabaseValue (global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? wrappedDate)
				{
					if (id_convertToDatabaseValue_Lcom_selrania_metrics_persistence_Event_WrappedDate_ == IntPtr.Zero)
						id_convertToDatabaseValue_Lcom_selrania_metrics_persistence_Event_WrappedDate_ = JNIEnv.GetStaticMethodID (class_ref, "convertToDatabaseValue", "(Lcom/selrania/metrics/persistence/Event$WrappedDate;)Ljava/lang/String;");
					// No try/finally is needed here, because the WrappedDate goes in by its
					// existing handle and the method creates no local reference of its own.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (wrappedDate);
					string? __ret = global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallStaticObjectMethod  (class_ref, id_convertToDatabaseValue_Lcom_selrania_metrics_persistence_Event_WrappedDate_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				}

				/// <summary>
				/// Cached static method ID for convertToEntityProperty: String in, WrappedDate out.
				/// </summary>
				static IntPtr id_convertToEntityProperty_Ljava_lang_String_;
				// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics.persistence']/class[@name='Event']/class[@name='WrappedDate']/class[@name='WrappedDateConverter']/method[@name='convertToEntityProperty' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[Register ("convertToEntityProperty", "(Ljava/lang/String;)Lcom/selrania/metrics/persistence/Event$WrappedDate;", "")]
				public static unsafe global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? ConvertToEntityProperty (string? @string)
				{
					if (id_convertToEntityProperty_Ljava_lang_String_ == IntPtr.Zero)
						id_convertToEntityProperty_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "convertToEntityProperty", "(Ljava/lang/String;)Lcom/selrania/metrics/persistence/Event$WrappedDate;");
					// The string becomes a local reference freed in finally, and the result is
					// wrapped through GetObject.
					IntPtr native_string = global::Android.Runtime.JNIEnv.NewString (@string);
					try {
						JValue* __args = stackalloc JValue [1];
						__args [0] = new JValue (native_string);
						global::Com.Selrania.Metrics.Persistence.Event.WrappedDate? __ret = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.WrappedDate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_convertToEntityProperty_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
						return __ret;
					} finally {
						JNIEnv.DeleteLocalRef (native_string);
					}
				}

				/// <summary>
				/// Class cache for Event$WrappedDate$WrappedDateConverter, filled on first use.
				/// </summary>
				internal static IntPtr java_class_handle;
				internal static IntPtr class_ref {
					get {
						return JNIEnv.FindClass ("com/selrania/metrics/persistence/Event$WrappedDate$WrappedDateConverter", ref java_class_handle);
					}
				}

				protected override IntPtr ThresholdClass {
					get { return class_ref; }
				}

				protected override global::System.Type ThresholdType {
					get { return typeof (WrappedDateConverter); }
				}

				/// <summary>
				/// Handle-wrapping constructor; the Instance getter produces wrappers of this kind
				/// through GetObject.
				/// </summary>
				internal WrappedDateConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			}
		}
	}
}
