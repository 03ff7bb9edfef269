/*
 * Sets the assembly version and exposes the matching three-part version as an internal constant.
 */
[assembly: System.Reflection.AssemblyVersionAttribute("2.148.1.0")]

namespace System
{

    internal static class AssemblyVersionInformation
    {
        internal const string Version = "2.148.1";
    }
}
