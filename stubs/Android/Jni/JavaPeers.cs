// Stand-in for Mono.Android's JNI side of the Java peers (Java.Lang.Object, Throwable, Enum, Integer, Java.Util.Date) and Kotlin's Function1: no Java VM stands behind them, so a call that needs one throws NotSupportedException.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Object
    {
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        /// <summary>
        /// A zero handle gives null, as in Mono.Android; any other handle throws, where
        /// Mono.Android finds or creates a managed peer for the Java object.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => handle == IntPtr.Zero ? null : throw JNIEnv.NoVm();
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);
    }

    public partial class Throwable : IJavaObject
    {
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; private set; }
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }
        /// <summary>
        /// Empty here, where Mono.Android's Dispose releases the JNI reference the peer holds.
        /// </summary>
        public void Dispose() { }
    }

    public partial class Exception { protected Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { } }
    public partial class RuntimeException { protected RuntimeException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { } }

    public abstract class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public sealed class Integer : Object
    {
        internal Integer(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public static string ToHexString(int i) => i.ToString("x");
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        protected Date(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Kotlin.Jvm.Functions
{
    public interface IFunction1 : IJavaObject { }
}
