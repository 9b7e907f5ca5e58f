using Microsoft.Win32;

namespace Autodesk.Civil.Mx
{
    public static class RegistryAccess
    {
        /// <summary>
        /// DD has no root key here, so every call on it finds nothing or fails.
        /// </summary>
        static RegistryKey Root(RegistryHive hive)
        {
            switch (hive)
            {
                case RegistryHive.HKCR:
                    return Registry.ClassesRoot;
                case RegistryHive.HKCC:
                    return Registry.CurrentConfig;
                case RegistryHive.HKCU:
                    return Registry.CurrentUser;
                case RegistryHive.HKLM:
                    return Registry.LocalMachine;
                case RegistryHive.HKU:
                    return Registry.Users;
            }
            return null;
        }

        public static bool IsKey(RegistryHive hive, string path)
        {
            RegistryKey root = Root(hive);
            if (root == null)
                return false;
            using (RegistryKey key = root.OpenSubKey(path))
                return key != null;
        }

        /// <summary>
        /// Returns null when the key or the value does not exist.
        /// </summary>
        public static object GetValue(RegistryHive hive, string path, string name)
        {
            RegistryKey root = Root(hive);
            if (root == null)
                return null;
            using (RegistryKey key = root.OpenSubKey(path))
                return key == null ? null : key.GetValue(name);
        }

        public static void SetValueString(RegistryHive hive, string path, string name, string value)
        {
            SetValue(hive, path, name, value, RegistryValueKind.String);
        }

        public static void SetValueDWORD(RegistryHive hive, string path, string name, int value)
        {
            SetValue(hive, path, name, value, RegistryValueKind.DWord);
        }

        static void SetValue(RegistryHive hive, string path, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey key = Root(hive).CreateSubKey(path))
                key.SetValue(name, value, kind);
        }
    }
}
