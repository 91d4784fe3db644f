/*
 * Module-level attribute that stores one ref safety rules version number, set through its
 * constructor.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int version) => Version = version;
        public int Version { get; }
    }
}
