// Written from its caller (MetricsManager.Gauge): the generated binding of com.selrania.metrics.metric.Gauge is not in the first commit.
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics.Metric {
	public abstract class Gauge : global::Com.Selrania.Metrics.Metric.Metric {
		protected Gauge (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
