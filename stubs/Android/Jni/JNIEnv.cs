// Stand-in for Mono.Android's JNI layer (Android.Runtime.JNIEnv, JValue, JNINativeWrapper, XAPeerMembers, JavaList, JavaDictionary): no Java VM stands behind it, so a call that needs one throws NotSupportedException.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>
    /// Lets code compiled against the Android JNI bindings build and run where no Java object is
    /// needed: null strings, arrays, lists and dictionaries map to zero handles and back to null,
    /// and reference bookkeeping does nothing.
    /// </summary>
    public readonly struct JValue
    {
        readonly long _value;
        public JValue(bool value) { _value = value ? 1 : 0; }
        public JValue(int value) { _value = value; }
        public JValue(long value) { _value = value; }
        public JValue(float value) { _value = BitConverter.SingleToInt32Bits(value); }
        public JValue(IntPtr value) { _value = value; }
        public JValue(IJavaObject value) { _value = value?.Handle ?? IntPtr.Zero; }
    }

    public static unsafe class JNIEnv
    {
        internal static NotSupportedException NoVm() => new NotSupportedException("No Java VM stands behind the Android stand-in.");

        public static IntPtr FindClass(string classname) => throw NoVm();
        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle) => throw NoVm();
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => throw NoVm();
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => throw NoVm();
        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => throw NoVm();
        public static IntPtr GetStaticObjectField(IntPtr kls, IntPtr fieldID) => throw NoVm();
        public static IntPtr GetObjectClass(IntPtr jobject) => throw NoVm();
        public static bool IsInstanceOf(IntPtr jobject, IntPtr jclass) => throw NoVm();
        public static string GetClassNameFromInstance(IntPtr jobject) => throw NoVm();

        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : throw NoVm();
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => value == IntPtr.Zero ? null : throw NoVm();
        public static Array GetArray(IntPtr array, JniHandleOwnership transfer, Type elementType) => array == IntPtr.Zero ? null : throw NoVm();
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
        /// <summary>
        /// Returns the same handle, whereas Mono.Android asks the VM for a new global reference
        /// that must later be freed.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        /// <summary>
        /// Both deletes are empty here; the real calls release the JNI reference so the Java object
        /// can be collected.
        /// </summary>
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static void DeleteGlobalRef(IntPtr jobject) { }

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature) => throw NoVm();
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* parms) => throw NoVm();
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId) => throw NoVm();
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* parms) => throw NoVm();
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature) => throw NoVm();
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* parms) => throw NoVm();
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId) => throw NoVm();
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* parms) => throw NoVm();

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static float CallFloatMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm();
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => throw NoVm();
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => throw NoVm();
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => throw NoVm();
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod) => throw NoVm();
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm();
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod) => throw NoVm();
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm();
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged; Mono.Android wraps it so a managed exception goes to the
        /// Android runtime's unhandled-exception handling instead of crossing into native code.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class JavaList<T>
    {
        public static IntPtr ToLocalJniHandle(IList<T> items) => items == null ? IntPtr.Zero : throw JNIEnv.NoVm();
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw JNIEnv.NoVm();
    }

    public static class JavaDictionary<K, V>
    {
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> items) => items == null ? IntPtr.Zero : throw JNIEnv.NoVm();
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw JNIEnv.NoVm();
    }
}
