namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// The attribute that ReactiveUI's source generator writes on [Reactive] properties; netstandard2.0 lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    internal sealed class MemberNotNullAttribute : Attribute
    {
        public MemberNotNullAttribute(params string[] members) => Members = members;

        public string[] Members { get; }
    }
}
