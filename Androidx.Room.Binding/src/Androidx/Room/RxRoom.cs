/*
 * Exposes the Java class androidx/room/RxRoom to managed code. A static property reads the class's
 * NOTHING field through JNI. An obsolete no-argument constructor creates a Java instance and binds
 * its handle to this wrapper. Both rely on the shared peer-member table to look up the class.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace Androidx.Room {
	[global::Android.Runtime.Register ("androidx/room/RxRoom", DoNotGenerateAcw=true)]
	public class RxRoom : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("NOTHING")]
		public static global::Java.Lang.Object Nothing {
			get {
				// Each read fetches the field again through JNI, and TransferLocalRef lets the
				// wrapper take over the returned local reference.
				return global::Java.Lang.Object.GetObject<Java.Lang.Object> (_members.StaticFields.GetObjectValue ("NOTHING.Ljava/lang/Object;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/room/RxRoom", typeof (RxRoom));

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

		protected RxRoom (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RxRoom () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when a Java object is already attached to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
