// Written from its callers (MetricsManager.WrappedEvent, MetricsDatabase): the generated binding of com.selrania.metrics.persistence.Meta is not in the first commit.
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics.Persistence {
	public sealed class Meta : global::Java.Lang.Object {
		internal Meta (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public interface IMetaDao : global::Com.Selrania.Metrics.Persistence.IBaseDao {
		}
	}

	public interface IBaseDao : IJavaObject {
		long Insert (global::Java.Lang.Object p0);
	}
}
