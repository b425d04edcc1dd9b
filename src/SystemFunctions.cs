using Microsoft.Win32;

namespace Bralerio.Shared
{
    #region SystemFunctions
    /// <summary>
    /// Access to the machine's system settings.
    /// </summary>
    public static class SystemFunctions
    {
        #region ReadRegistry
        /// <summary>
        /// Reads one value from the registry.
        /// </summary>
        /// <param name="root">Registry hive to read under.</param>
        /// <param name="subKey">Path of the key under the hive.</param>
        /// <param name="valueName">Name of the value.</param>
        /// <returns>The value, or null when the key or the value is absent.</returns>
        public static object ReadRegistry(RegistryKey root, string subKey, string valueName)
        {
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(valueName);
            }
        }
        #endregion
    }
    #endregion
}
