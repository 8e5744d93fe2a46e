using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Selrania.Metrics.RX {
	/// <summary>
	/// Peer for com/selrania/metrics/rx/RegulatedBufferKt. No methods are bound, so it serves only
	/// to wrap references supplied by the runtime.
	/// </summary>
	[Register ("com/selrania/metrics/rx/RegulatedBufferKt", DoNotGenerateAcw=true)]
	public sealed class RegulatedBufferKt : Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/rx/RegulatedBufferKt", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (RegulatedBufferKt); }
		}

		internal RegulatedBufferKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
