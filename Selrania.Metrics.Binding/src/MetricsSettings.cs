/*
 * Wraps a Java settings object so C# code can build one and read its batch size, batching periods,
 * persisted-event cap and minimum priority through JNI. Each call looks up its JNI method ID once
 * and keeps it in a static field shared by all instances. It then invokes that method on the Java
 * object held by Handle. The constructor and Copy pack five arguments into a stack-allocated
 * JValue array in descriptor order, and Copy wraps the Java result in a new peer. The nested
 * Companion reads a default instance from Java.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Selrania.Metrics {
	[Register ("com/selrania/metrics/MetricsSettings", DoNotGenerateAcw=true)]
	public sealed class MetricsSettings : Java.Lang.Object {
		/// <summary>
		/// Global class reference that FindClass fills on the first read of class_ref and reuses
		/// after that.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Method IDs start at zero and are resolved lazily; zero means the lookup has not happened
		/// yet.
		/// </summary>
		static IntPtr id_ctor_IJJILjava_lang_Integer_;
		static IntPtr id_getBatchSize;
		static IntPtr id_getMaxBatchPeriodInSeconds;
		static IntPtr id_getMaxPersistedEvents;
		static IntPtr id_getMinBatchPeriodInSeconds;
		static IntPtr id_getMinPriority;
		static IntPtr id_component1;
		static IntPtr id_component2;
		static IntPtr id_component3;
		static IntPtr id_component4;
		static IntPtr id_copy_IJJILjava_lang_Integer_;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/MetricsSettings", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsSettings); }
		}

		/// <summary>
		/// The runtime uses this to wrap an existing Java object; transfer decides who owns the
		/// incoming reference.
		/// </summary>
		internal MetricsSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(IJJILjava/lang/Integer;)V", "")]
		public unsafe MetricsSettings (int batchSize, long minBatchPeriodInSeconds, long maxBatchPeriodInSeconds, int maxPersistedEvents, Java.Lang.Integer _minPriority) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached to this peer, so no second
			// Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// The descriptor reads int, long, long, int, java.lang.Integer, returning void, and
			// must match the order in which __args is filled.
			const string __id = "(IJJILjava/lang/Integer;)V";
			try {
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (batchSize);
				__args [1] = new JValue (minBatchPeriodInSeconds);
				__args [2] = new JValue (maxBatchPeriodInSeconds);
				__args [3] = new JValue (maxPersistedEvents);
				// Integer is a reference type here, so _minPriority is passed as an object
				// reference rather than as a primitive int.
				__args [4] = new JValue (_minPriority);
				// For a derived C# type the instance is created from the runtime type and
				// descriptor; only the exact MetricsSettings type uses the cached constructor ID
				// on class_ref.
				if (GetType () != typeof (MetricsSettings)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), __id, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, __id, __args);
					return;
				}

				if (id_ctor_IJJILjava_lang_Integer_ == IntPtr.Zero)
					id_ctor_IJJILjava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "<init>", "(IJJILjava/lang/Integer;)V");
				// StartCreateInstance allocates the object and FinishCreateInstance runs the
				// constructor; SetHandle stores the local reference in between, so Handle is valid
				// for the second step.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_IJJILjava_lang_Integer_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_IJJILjava_lang_Integer_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Each getter calls into Java on every read; apart from the method ID, nothing is cached
		/// on the C# side.
		/// </summary>
		public int BatchSize {
			[Register ("getBatchSize", "()I", "")]
			get {
				if (id_getBatchSize == IntPtr.Zero)
					id_getBatchSize = JNIEnv.GetMethodID (class_ref, "getBatchSize", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getBatchSize);
			}
		}

		public long MaxBatchPeriodInSeconds {
			[Register ("getMaxBatchPeriodInSeconds", "()J", "")]
			get {
				if (id_getMaxBatchPeriodInSeconds == IntPtr.Zero)
					id_getMaxBatchPeriodInSeconds = JNIEnv.GetMethodID (class_ref, "getMaxBatchPeriodInSeconds", "()J");
				return JNIEnv.CallLongMethod (Handle, id_getMaxBatchPeriodInSeconds);
			}
		}

		public int MaxPersistedEvents {
			[Register ("getMaxPersistedEvents", "()I", "")]
			get {
				if (id_getMaxPersistedEvents == IntPtr.Zero)
					id_getMaxPersistedEvents = JNIEnv.GetMethodID (class_ref, "getMaxPersistedEvents", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMaxPersistedEvents);
			}
		}

		public long MinBatchPeriodInSeconds {
			[Register ("getMinBatchPeriodInSeconds", "()J", "")]
			get {
				if (id_getMinBatchPeriodInSeconds == IntPtr.Zero)
					id_getMinBatchPeriodInSeconds = JNIEnv.GetMethodID (class_ref, "getMinBatchPeriodInSeconds", "()J");
				return JNIEnv.CallLongMethod (Handle, id_getMinBatchPeriodInSeconds);
			}
		}

		public int MinPriority {
			[Register ("getMinPriority", "()I", "")]
			get {
				if (id_getMinPriority == IntPtr.Zero)
					id_getMinPriority = JNIEnv.GetMethodID (class_ref, "getMinPriority", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getMinPriority);
			}
		}

		/// <summary>
		/// Positional accessors whose return types follow the constructor's first four parameters:
		/// int, long, long, int.
		/// </summary>
		[Register ("component1", "()I", "")]
		public int Component1 ()
		{
			if (id_component1 == IntPtr.Zero)
				id_component1 = JNIEnv.GetMethodID (class_ref, "component1", "()I");
			return JNIEnv.CallIntMethod (Handle, id_component1);
		}

		[Register ("component2", "()J", "")]
		public long Component2 ()
		{
			if (id_component2 == IntPtr.Zero)
				id_component2 = JNIEnv.GetMethodID (class_ref, "component2", "()J");
			return JNIEnv.CallLongMethod (Handle, id_component2);
		}

		[Register ("component3", "()J", "")]
		public long Component3 ()
		{
			if (id_component3 == IntPtr.Zero)
				id_component3 = JNIEnv.GetMethodID (class_ref, "component3", "()J");
			return JNIEnv.CallLongMethod (Handle, id_component3);
		}

		[Register ("component4", "()I", "")]
		public int Component4 ()
		{
			if (id_component4 == IntPtr.Zero)
				id_component4 = JNIEnv.GetMethodID (class_ref, "component4", "()I");
			return JNIEnv.CallIntMethod (Handle, id_component4);
		}

		/// <summary>
		/// The returned local reference goes to GetObject with TransferLocalRef, which takes
		/// ownership of it and wraps it as a MetricsSettings peer.
		/// </summary>
		[Register ("copy", "(IJJILjava/lang/Integer;)Lcom/selrania/metrics/MetricsSettings;", "")]
		public unsafe MetricsSettings Copy (int batchSize, long minBatchPeriodInSeconds, long maxBatchPeriodInSeconds, int maxPersistedEvents, Java.Lang.Integer _minPriority)
		{
			if (id_copy_IJJILjava_lang_Integer_ == IntPtr.Zero)
				id_copy_IJJILjava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "copy", "(IJJILjava/lang/Integer;)Lcom/selrania/metrics/MetricsSettings;");
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (batchSize);
			__args [1] = new JValue (minBatchPeriodInSeconds);
			__args [2] = new JValue (maxBatchPeriodInSeconds);
			__args [3] = new JValue (maxPersistedEvents);
			__args [4] = new JValue (_minPriority);
			return Java.Lang.Object.GetObject<MetricsSettings> (JNIEnv.CallObjectMethod (Handle, id_copy_IJJILjava_lang_Integer_, __args), JniHandleOwnership.TransferLocalRef);
		}

		[Android.Runtime.Register ("com/selrania/metrics/MetricsSettings$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : Java.Lang.Object {
			/// <summary>
			/// The new modifier hides the outer class's static of the same name, so the nested
			/// class caches its own class reference separately.
			/// </summary>
			internal static new IntPtr java_class_handle;

			static IntPtr id_getDEFAULT;
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/selrania/metrics/MetricsSettings$Companion", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (MetricsSettings.Companion); }
			}

			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Calls getDEFAULT on the companion's Java object on each read and wraps the reference
			/// it returns, so it needs a Companion instance with a valid Handle.
			/// </summary>
			public MetricsSettings DEFAULT {
				[Register ("getDEFAULT", "()Lcom/selrania/metrics/MetricsSettings;", "")]
				get {
					if (id_getDEFAULT == IntPtr.Zero)
						id_getDEFAULT = JNIEnv.GetMethodID (class_ref, "getDEFAULT", "()Lcom/selrania/metrics/MetricsSettings;");
					return Java.Lang.Object.GetObject<MetricsSettings> (JNIEnv.CallObjectMethod (Handle, id_getDEFAULT), JniHandleOwnership.TransferLocalRef);
				}
			}

		}
	}
}
