// Stand-in for Java.Interop (JniPeerMembers, JniType, JniObjectReference, JniArgumentValue, TypeManager): no Java VM stands behind it, so a call that needs one throws NotSupportedException.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Interop
{
    /// <summary>
    /// Lets binding classes build their peer members without a VM, while reading a class reference
    /// or static field, or creating an instance, throws.
    /// </summary>
    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public readonly struct JniArgumentValue
    {
        readonly IntPtr _value;
        public JniArgumentValue(IntPtr value) { _value = value; }
    }

    public sealed class JniType
    {
        public JniObjectReference PeerReference => throw JNIEnv.NoVm();
    }

    public class JniPeerMembers
    {
        /// <summary>
        /// The Java type name is dropped, unlike Java.Interop, which keeps it as JniPeerTypeName
        /// and uses it to find the Java class.
        /// </summary>
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType();
            InstanceMethods = new JniInstanceMethods();
            StaticFields = new JniStaticFields();
        }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticFields StaticFields { get; }
    }

    public sealed unsafe class JniInstanceMethods
    {
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => throw JNIEnv.NoVm();
        public void FinishCreateInstance(string constructorSignature, IJavaObject self, JniArgumentValue* parameters) => throw JNIEnv.NoVm();
    }

    public sealed class JniStaticFields
    {
        public JniObjectReference GetObjectValue(string encodedMember) => throw JNIEnv.NoVm();
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters) { TypeParameters = typeParameters; }
        public string[] TypeParameters { get; }
    }

    /// <summary>Keeps the Java package prefixes each binding registers and maps "javaName:ManagedName" entries.</summary>
    public static class TypeManager
    {
        static readonly Dictionary<string, Converter<string, Type>> Packages = new Dictionary<string, Converter<string, Type>>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (Packages)
                for (int i = 0; i < packages.Length; i++)
                    Packages[packages[i]] = lookups[i];
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                int colon = mapping.IndexOf(':');
                if (colon == javaType.Length && string.CompareOrdinal(mapping, 0, javaType, 0, colon) == 0)
                    return mapping.Substring(colon + 1);
            }
            return null;
        }
    }
}
