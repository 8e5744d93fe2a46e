/*
 * Wraps the Java class androidx/room/EmptyResultSetException as a managed exception derived from
 * Java.Lang.RuntimeException, so that Java instances can surface in .NET and new ones can be
 * created from managed code. A static peer-member table resolves the Java class once. The message
 * constructor builds the Java object through JNI and attaches its handle to this wrapper.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace Androidx.Room {
	[global::Android.Runtime.Register ("androidx/room/EmptyResultSetException", DoNotGenerateAcw=true)]
	public class EmptyResultSetException : global::Java.Lang.RuntimeException {
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/room/EmptyResultSetException", typeof (EmptyResultSetException));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		protected EmptyResultSetException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe EmptyResultSetException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object is attached to this wrapper, so
			// creating another one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_message = JNIEnv.NewString (message);
			try {
				const string __id = "(Ljava/lang/String;)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// TransferLocalRef gives the wrapper ownership of the new local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The Java string is a local reference owned here, and it is freed even if
				// construction throws.
				JNIEnv.DeleteLocalRef (native_message);
			}
		}
	}
}
