// Written from its caller (MetricsApiCompanion.Create): the generated binding of com.selrania.metrics.interceptor.AuthorizationInterceptor is not in the first commit.
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics.Interceptor {
	public class AuthorizationInterceptor : global::Java.Lang.Object {
		protected AuthorizationInterceptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
