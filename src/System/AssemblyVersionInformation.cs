/*
 * Keeps the assembly version string as an internal constant inside the System namespace.
 */
namespace System
{
    internal static class AssemblyVersionInformation
    {
        internal const string Version = "4.2.0";
    }
}
