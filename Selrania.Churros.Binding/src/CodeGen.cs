/*
 * C# proxies for Java classes of an Android library, each reaching its Java class and static
 * methods through JNI. Each proxy finds its Java class on first use and keeps the handle in a
 * static field. Each bound method also looks up its Java method ID on first call and keeps it in a
 * static field. Arguments are packed into a stack-allocated JValue array in signature order, then
 * the static Java method is invoked. BuildConfig also copies the library's build constants into C#
 * constants, and __TypeRegistrations registers an empty package map with the runtime's
 * TypeManager.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			// Both arrays are empty, so no package names or converters are registered.
			TypeManager.RegisterPackages (
				new string[]{
				},
				new Converter <string, Type>[]{
				}
			);
		}
		/// <summary>
		/// Returns null when TypeManager has no mapping for javaType. Otherwise it resolves the
		/// mapped name with Type.GetType, which also yields null if that type cannot be loaded.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
				return null;
			return Type.GetType (type);
		}
	}
}
namespace Com.Selrania.Churros {
	[global::Android.Runtime.Register ("com/selrania/churros/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {
		/// <summary>
		/// These are C# constants, so their values are copied into calling assemblies at compile
		/// time. A changed value reaches callers only after they are rebuilt.
		/// </summary>
		[global::Android.Runtime.Register ("APPLICATION_ID")]
		[System.Obsolete ("deprecated")]
		public const string ApplicationId = (string) "com.selrania.churros";
		[global::Android.Runtime.Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";
		[global::Android.Runtime.Register ("DEBUG")]
		public const bool Debug = (bool) false;
		[global::Android.Runtime.Register ("FLAVOR")]
		public const string Flavor = (string) "";
		[global::Android.Runtime.Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "com.selrania.churros";
		[global::Android.Runtime.Register ("VERSION_CODE")]
		public const int VersionCode = (int) 2;
		[global::Android.Runtime.Register ("VERSION_NAME")]
		public const string VersionName = (string) "0.3.0";
		/// <summary>
		/// Zero until the first class_ref read. The new modifier hides the base class member of the
		/// same name so each proxy keeps its own cache.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// The cache field is passed by ref, so the class can be looked up once and the
				// stored handle reused on later reads.
				return JNIEnv.FindClass ("com/selrania/churros/BuildConfig", ref java_class_handle);
			}
		}
		/// <summary>
		/// Tells the Java.Lang.Object base which Java class and which .NET type this proxy stands
		/// for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (BuildConfig); }
		}
		static IntPtr id_ctor;
		/// <summary>
		/// Wraps an existing Java reference. transfer decides whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes a zero handle, so a nonzero Handle here means a Java peer
			// already exists and creating another would duplicate it.
			if (Handle != IntPtr.Zero)
				return;
			// For a subclass, the instance is created from the runtime type so the subclass's Java
			// counterpart is built, not plain BuildConfig.
			if (GetType () != typeof (BuildConfig)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// "<init>" with "()V" names the Java no-argument constructor. Its ID is fetched once
			// and reused.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// TransferLocalRef hands the new local reference to this wrapper, which becomes
			// responsible for it.
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

	}
	[global::Android.Runtime.Register ("com/selrania/churros/ViewExtensionsKt", DoNotGenerateAcw=true)]
	public sealed class ViewExtensionsKt : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/churros/ViewExtensionsKt", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (ViewExtensionsKt); }
		}
		/// <summary>
		/// Each method ID is zero until its first call looks it up.
		/// </summary>
		static IntPtr id_isPresent_Landroid_view_View_;
		static IntPtr id_setPresent_Landroid_view_View_Z;
		internal ViewExtensionsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		[global::Android.Runtime.Register ("isPresent", "(Landroid/view/View;)Z", "")]
		public static unsafe bool IsPresent (global::Android.Views.View _this_isPresent)
		{
			if (id_isPresent_Landroid_view_View_ == IntPtr.Zero)
				id_isPresent_Landroid_view_View_ = JNIEnv.GetStaticMethodID (class_ref, "isPresent", "(Landroid/view/View;)Z");
			// One slot per Java parameter, in signature order. The stack memory is released when
			// the method returns.
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
			__args [0] = new global::Android.Runtime.JValue (_this_isPresent);
			// The "Z" return type in the signature is read back as a C# bool.
			return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isPresent_Landroid_view_View_, __args);
		}
		[global::Android.Runtime.Register ("setPresent", "(Landroid/view/View;Z)V", "")]
		public static unsafe void SetPresent (global::Android.Views.View _this_isPresent, bool value)
		{
			if (id_setPresent_Landroid_view_View_Z == IntPtr.Zero)
				id_setPresent_Landroid_view_View_Z = JNIEnv.GetStaticMethodID (class_ref, "setPresent", "(Landroid/view/View;Z)V");
			// Slot 0 holds the view and slot 1 the boolean, matching "(Landroid/view/View;Z)V".
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [2];
			__args [0] = new global::Android.Runtime.JValue (_this_isPresent);
			__args [1] = new global::Android.Runtime.JValue (value);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setPresent_Landroid_view_View_Z, __args);
		}

	}
	[global::Android.Runtime.Register ("com/selrania/churros/AnyExtensionsKt", DoNotGenerateAcw=true)]
	public sealed class AnyExtensionsKt : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/churros/AnyExtensionsKt", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (AnyExtensionsKt); }
		}
		static IntPtr id_exhaustive_Ljava_lang_Object_;
		[global::Android.Runtime.Register ("exhaustive", "(Ljava/lang/Object;)V", "")]
		public static unsafe void Exhaustive (global::Java.Lang.Object _this_exhaustive)
		{
			// Same lazy pattern: look the ID up once, then call the static method with the single
			// object argument.
			if (id_exhaustive_Ljava_lang_Object_ == IntPtr.Zero)
				id_exhaustive_Ljava_lang_Object_ = JNIEnv.GetStaticMethodID (class_ref, "exhaustive", "(Ljava/lang/Object;)V");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
			__args [0] = new global::Android.Runtime.JValue (_this_exhaustive);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_exhaustive_Ljava_lang_Object_, __args);
		}
		internal AnyExtensionsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_;
		/// <summary>
		/// The Java type parameter T is erased to Object in the signature, so the result comes back
		/// as Java.Lang.Object and callers must convert it themselves.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("runIf", "(Ljava/lang/Object;ZLkotlin/jvm/functions/Function1;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string[]{"T"})]
		public static unsafe global::Java.Lang.Object RunIf (global::Java.Lang.Object _this_runIf, bool condition, global::Kotlin.Jvm.Functions.IFunction1 block)
		{
			if (id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_ == IntPtr.Zero)
				id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_ = JNIEnv.GetStaticMethodID (class_ref, "runIf", "(Ljava/lang/Object;ZLkotlin/jvm/functions/Function1;)Ljava/lang/Object;");
			// Turns the managed object into a JNI local reference for the call. That reference
			// belongs to this method and must be released.
			IntPtr native__this_runIf = JNIEnv.ToLocalJniHandle (_this_runIf);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native__this_runIf);
				__args [1] = new JValue (condition);
				// block goes straight into a JValue without a separate local reference, so only
				// native__this_runIf needs cleanup.
				__args [2] = new JValue (block);
				// TransferLocalRef lets the returned wrapper take over the local reference that
				// the call produced.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallStaticObjectMethod  (class_ref, id_runIf_Ljava_lang_Object_ZLkotlin_jvm_functions_Function1_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the Java call throws, so a local reference is never left behind on
				// a failed call.
				JNIEnv.DeleteLocalRef (native__this_runIf);
			}
		}
	}
	[global::Android.Runtime.Register ("com/selrania/churros/ContextExtensionsKt", DoNotGenerateAcw=true)]
	public sealed class ContextExtensionsKt : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/churros/ContextExtensionsKt", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (ContextExtensionsKt); }
		}
		/// <summary>
		/// Each Toast overload keeps its own ID cache because the two Java signatures differ in
		/// their second parameter.
		/// </summary>
		static IntPtr id_toast_Landroid_content_Context_II;
		internal ContextExtensionsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		[global::Android.Runtime.Register ("toast", "(Landroid/content/Context;II)V", "")]
		public static unsafe void Toast (global::Android.Content.Context _this_toast, int textResId, int duration)
		{
			if (id_toast_Landroid_content_Context_II == IntPtr.Zero)
				id_toast_Landroid_content_Context_II = JNIEnv.GetStaticMethodID (class_ref, "toast", "(Landroid/content/Context;II)V");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [3];
			__args [0] = new global::Android.Runtime.JValue (_this_toast);
			__args [1] = new global::Android.Runtime.JValue (textResId);
			__args [2] = new global::Android.Runtime.JValue (duration);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_toast_Landroid_content_Context_II, __args);
		}
		static IntPtr id_toast_Landroid_content_Context_Ljava_lang_String_I;
		[global::Android.Runtime.Register ("toast", "(Landroid/content/Context;Ljava/lang/String;I)V", "")]
		public static unsafe void Toast (global::Android.Content.Context _this_toast, string text, int duration)
		{
			if (id_toast_Landroid_content_Context_Ljava_lang_String_I == IntPtr.Zero)
				id_toast_Landroid_content_Context_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "toast", "(Landroid/content/Context;Ljava/lang/String;I)V");
			// Creates a Java string as a local reference that this method owns. The finally block
			// below deletes it after the call, even if the call throws.
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [3];
				__args [0] = new global::Android.Runtime.JValue (_this_toast);
				__args [1] = new global::Android.Runtime.JValue (native_text);
				__args [2] = new global::Android.Runtime.JValue (duration);
				JNIEnv.CallStaticVoidMethod  (class_ref, id_toast_Landroid_content_Context_Ljava_lang_String_I, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

	}
}
namespace Com.Selrania.Churros.RX {
	/// <summary>
	/// This proxy and the three that follow carry only class lookup and the handle constructor, and
	/// expose no callable methods.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/churros/rx/ExtensionsKt", DoNotGenerateAcw=true)]
	public sealed class ExtensionsKt : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/churros/rx/ExtensionsKt", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (ExtensionsKt); }
		}
		internal ExtensionsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
	/// <summary>
	/// Same shape as ExtensionsKt: a class handle cache, the base overrides and a wrapping
	/// constructor, with no bound methods.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/churros/rx/RetryWithDelayKt", DoNotGenerateAcw=true)]
	public sealed class RetryWithDelayKt : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/churros/rx/RetryWithDelayKt", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (RetryWithDelayKt); }
		}
		internal RetryWithDelayKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
	/// <summary>
	/// Only the class handle and the wrapping constructor are provided. Nothing here calls into
	/// Java beyond FindClass.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/churros/rx/RegulatedBufferKt", DoNotGenerateAcw=true)]
	public sealed class RegulatedBufferKt : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/churros/rx/RegulatedBufferKt", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (RegulatedBufferKt); }
		}
		internal RegulatedBufferKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
	/// <summary>
	/// Like the other rx proxies, this one can wrap an existing reference but binds no static
	/// methods.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/churros/rx/SubscribeOnMainThreadKt", DoNotGenerateAcw=true)]
	public sealed class SubscribeOnMainThreadKt : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/churros/rx/SubscribeOnMainThreadKt", ref java_class_handle);
			}
		}
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		protected override global::System.Type ThresholdType {
			get { return typeof (SubscribeOnMainThreadKt); }
		}
		internal SubscribeOnMainThreadKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
