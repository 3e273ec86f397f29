using Microsoft.Win32;

namespace ScanAndReplaceText
{
    public static class RegistryExtensions
    {
        public enum RegistryHiveType
        {
            X86,
            X64
        }

        /// <summary>
        /// Opens the base key of the given hive in the 32-bit or 64-bit registry view
        /// </summary>
        public static RegistryKey OpenBaseKey(RegistryHive registryHive, RegistryHiveType registryType)
        {
            return RegistryKey.OpenBaseKey(registryHive,
                                           registryType == RegistryHiveType.X64 ? RegistryView.Registry64 : RegistryView.Registry32);
        }
    }
}
