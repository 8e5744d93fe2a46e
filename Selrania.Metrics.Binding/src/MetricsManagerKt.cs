using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Selrania.Metrics {
	/// <summary>
	/// Peer for the Java class com/selrania/metrics/MetricsManagerKt. No members are bound, so it
	/// only wraps references the runtime hands over.
	/// </summary>
	[Register ("com/selrania/metrics/MetricsManagerKt", DoNotGenerateAcw=true)]
	public sealed class MetricsManagerKt : Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/MetricsManagerKt", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsManagerKt); }
		}

		internal MetricsManagerKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
