/*
 * Wraps the Java MetricsApi$EventsParams object, which carries a list of
 * MetricsManager.WrappedEvent values. A C# IList is turned into a Java list local reference for
 * the constructor and for copy, and that reference is released after the call. Lists coming back
 * from Java are wrapped as IList through JavaList. The class reference and every method ID are
 * looked up on first use and cached in static fields.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Selrania.Metrics {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsParams']"
	[global::Android.Runtime.Register ("com/selrania/metrics/MetricsApi$EventsParams", DoNotGenerateAcw=true)]
	public sealed class MetricsApiEventsParams : global::Java.Lang.Object {
		/// <summary>
		/// Cached class reference; it stays zero until class_ref is first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/MetricsApi$EventsParams", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsApiEventsParams); }
		}

		/// <summary>
		/// Adopts an existing Java object, for example when a Java call returns an EventsParams
		/// reference that GetObject wraps.
		/// </summary>
		internal MetricsApiEventsParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_util_List_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsParams']/constructor[@name='MetricsApi.EventsParams' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[Register (".ctor", "(Ljava/util/List;)V", "")]
		public unsafe MetricsApiEventsParams (global::System.Collections.Generic.IList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent> events) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// ToLocalJniHandle gives a Java list local reference holding the events; it is freed
			// in finally once the constructor call has completed or failed.
			IntPtr native_events = global::Android.Runtime.JavaList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent>.ToLocalJniHandle (events);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_events);
			try {
				if (GetType () != typeof (MetricsApiEventsParams)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/util/List;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/util/List;)V", __args);
					return;
				}

				// Cached constructor ID for the (List) signature.
				if (id_ctor_Ljava_util_List_ == IntPtr.Zero)
					id_ctor_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/util/List;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_util_List_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_util_List_, __args);
			} finally {
				// Deleting the local reference does not affect the Java list if the new object
				// keeps it, since Java holds its own reference.
				JNIEnv.DeleteLocalRef (native_events);
			}
		}

		static IntPtr id_getEvents;
		public global::System.Collections.Generic.IList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent> Events {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsParams']/method[@name='getEvents' and count(parameter)=0]"
			[Register ("getEvents", "()Ljava/util/List;", "")]
			get {
				if (id_getEvents == IntPtr.Zero)
					id_getEvents = JNIEnv.GetMethodID (class_ref, "getEvents", "()Ljava/util/List;");
				// Each read calls getEvents again and wraps the returned list; TransferLocalRef
				// gives the wrapper ownership of the local reference.
				return global::Android.Runtime.JavaList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getEvents), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// component1 has the same return signature as getEvents, but it is a separate Java method
		/// with its own lookup and call.
		/// </summary>
		static IntPtr id_component1;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsParams']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Ljava/util/List;", "")]
		public global::System.Collections.Generic.IList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent> Component1 ()
		{
			if (id_component1 == IntPtr.Zero)
				id_component1 = JNIEnv.GetMethodID (class_ref, "component1", "()Ljava/util/List;");
			return global::Android.Runtime.JavaList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_component1), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_copy_Ljava_util_List_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.selrania.metrics']/class[@name='MetricsApi.EventsParams']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[Register ("copy", "(Ljava/util/List;)Lcom/selrania/metrics/MetricsApi$EventsParams;", "")]
		public unsafe global::Com.Selrania.Metrics.MetricsApiEventsParams Copy (global::System.Collections.Generic.IList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent> events)
		{
			if (id_copy_Ljava_util_List_ == IntPtr.Zero)
				id_copy_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "copy", "(Ljava/util/List;)Lcom/selrania/metrics/MetricsApi$EventsParams;");
			// The caller's list is converted anew for copy, and the result is a new wrapper built
			// from the returned EventsParams reference.
			IntPtr native_events = global::Android.Runtime.JavaList<global::Com.Selrania.Metrics.MetricsManager.WrappedEvent>.ToLocalJniHandle (events);
			global::Com.Selrania.Metrics.MetricsApiEventsParams __ret;
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_events);
			try {
				__ret = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsApiEventsParams> (JNIEnv.CallObjectMethod  (Handle, id_copy_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_events);
			}
			return __ret;
		}

	}
}
