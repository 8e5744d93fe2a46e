// Stand-in for Mono.Android's Java peers: Java.Lang, Java.IO, Java.Util, Java.Security, Javax.Crypto and Android.Runtime basics.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2, DoNotRegister = 16 }

    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { }
}

namespace Java.Lang
{
    using Android.Runtime;

    /// <summary>Base of every Java peer; partial so the JNI surface (stubs/Android/Jni) can add its members.</summary>
    public partial class Object : IJavaObject
    {
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; protected set; }
        public Class Class => new Class(GetType());
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(bool value) => new Boxed(value);
        public static implicit operator Object(int value) => new Boxed(value);
        public static implicit operator Object(long value) => new Boxed(value);
        public static implicit operator Object(double value) => new Boxed(value);
        public static explicit operator string(Object value) => value?.ToString();
    }

    /// <summary>A .NET value carried where Android takes a Java object.</summary>
    public class Boxed : Object
    {
        public Boxed(object value) { Value = value; }
        public object Value { get; }
        public override string ToString() => Value is bool b ? (b ? "true" : "false") : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Boxed o && Equals(Value, o.Value);
        public override int GetHashCode() => Value?.GetHashCode() ?? 0;
    }

    public interface ICharSequence
    {
        char CharAt(int index);
        int Length();
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string _value;
        public String(string value) { _value = value ?? ""; }
        public char CharAt(int index) => _value[index];
        public int Length() => _value.Length;
        public override string ToString() => _value;
        public override bool Equals(object obj) => obj is String s && s._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
    }

    public class Class : Object
    {
        internal readonly Type Type;
        public Class(Type type) { Type = type; }
        public string Name => Type.FullName;
        /// <summary>
        /// Any name gives a Field here, unlike Java, which throws NoSuchFieldException when the
        /// class declares no field of that name.
        /// </summary>
        public Reflect.Field GetDeclaredField(string name) => new Reflect.Field(name);
    }

    public interface IRunnable { void Run(); }

    public class Runnable : Object, IRunnable
    {
        readonly Action _action;
        public Runnable(Action action) { _action = action; }
        public void Run() => _action?.Invoke();
    }

    public partial class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
    }
    public partial class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception cause) : base(message, cause) { }
        public Exception(System.Exception cause) : base(cause?.Message, cause) { }
    }
    public partial class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, System.Exception cause) : base(message, cause) { }
        public RuntimeException(System.Exception cause) : base(cause) { }
    }
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException() { } public IllegalArgumentException(string message) : base(message) { } }
    public class IllegalStateException : RuntimeException { public IllegalStateException() { } public IllegalStateException(string message) : base(message) { } }
    public class IndexOutOfBoundsException : RuntimeException { public IndexOutOfBoundsException() { } public IndexOutOfBoundsException(string message) : base(message) { } }

    public static class Math
    {
        public static long Round(double value) => (long)System.Math.Floor(value + 0.5);
        public static int Round(float value) => (int)System.Math.Floor(value + 0.5f);
    }
}

namespace Java.Lang.Reflect
{
    /// <summary>No Java fields stand behind the stand-in's views: reads give null, writes do nothing.</summary>
    public class Field : Java.Lang.Object
    {
        public Field(string name) { Name = name; }
        public string Name { get; }
        public bool Accessible { get; set; }
        public Java.Lang.Object Get(Java.Lang.Object obj) => null;
        public void SetBoolean(Java.Lang.Object obj, bool value) { }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception { public IOException() { } public IOException(string message) : base(message) { } }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country = "") { Language = language; Country = country; }
        public static Locale Default { get; set; } = new Locale("en", "US");
        public string Language { get; }
        public string Country { get; }
        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
    }

    public class HashMap : Java.Lang.Object
    {
        readonly Dictionary<object, object> _map = new Dictionary<object, object>();
        /// <summary>
        /// Returns null even when the key was already mapped, unlike java.util.HashMap, whose put
        /// returns the value it replaced.
        /// </summary>
        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value) { _map[key] = value; return null; }
        public Java.Lang.Object Get(Java.Lang.Object key) => _map.TryGetValue(key, out var v) ? (Java.Lang.Object)v : null;
        public int Size() => _map.Count;
    }
}

namespace Java.Security
{
    public class GeneralSecurityException : Java.Lang.Exception { public GeneralSecurityException() { } public GeneralSecurityException(string m) : base(m) { } }
    public class KeyStoreException : GeneralSecurityException { public KeyStoreException() { } public KeyStoreException(string m) : base(m) { } }
    public class NoSuchAlgorithmException : GeneralSecurityException { }
    public class NoSuchProviderException : GeneralSecurityException { }
    public class InvalidKeyException : GeneralSecurityException { }
    public class UnrecoverableKeyException : GeneralSecurityException { }
    public class InvalidAlgorithmParameterException : GeneralSecurityException { }

    public interface IKey { }

    /// <summary>An in-memory key store: keys made by KeyGenerator are kept by alias.</summary>
    public class KeyStore : Java.Lang.Object
    {
        internal static readonly Dictionary<string, IKey> Keys = new Dictionary<string, IKey>();
        /// <summary>
        /// The type is ignored and every instance reads the one static Keys map, so no load is
        /// needed and an unknown type gives no KeyStoreException, as Java's getInstance would
        /// throw.
        /// </summary>
        public static KeyStore GetInstance(string type) => new KeyStore();
        public void Load(object param) { }
        public IKey GetKey(string alias, char[] password) => Keys.TryGetValue(alias, out var k) ? k : null;
    }
}

namespace Java.Security.Cert
{
    public class CertificateException : Java.Security.GeneralSecurityException { }
}

namespace Javax.Crypto
{
    using Java.Security;

    public class NoSuchPaddingException : GeneralSecurityException { }

    public class SecretKey : Java.Lang.Object, IKey { }
    public interface ISecretKey : IKey { }

    public enum CipherMode { EncryptMode = 1, DecryptMode = 2 }

    public class Cipher : Java.Lang.Object
    {
        /// <summary>
        /// Any transformation gives a Cipher, and Init neither checks the key nor sets anything up,
        /// where Java throws NoSuchAlgorithmException or InvalidKeyException for ones it cannot
        /// use.
        /// </summary>
        public static Cipher GetInstance(string transformation) => new Cipher();
        public void Init(CipherMode mode, IKey key) { }
    }

    public class KeyGenerator : Java.Lang.Object
    {
        string _alias;
        public static KeyGenerator GetInstance(string algorithm, string provider) => new KeyGenerator();
        public void Init(Android.Security.Keystore.KeyGenParameterSpec spec) { _alias = spec?.Alias; }
        public SecretKey GenerateKey()
        {
            var key = new SecretKey();
            if (_alias != null) KeyStore.Keys[_alias] = key;
            return key;
        }
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor { void Execute(Java.Lang.IRunnable command); }

    /// <summary>Runs commands on the host's main loop.</summary>
    public class MainExecutor : Java.Lang.Object, IExecutor
    {
        public void Execute(Java.Lang.IRunnable command) => Android.App.ActivityHost.Post(command.Run);
    }
}
