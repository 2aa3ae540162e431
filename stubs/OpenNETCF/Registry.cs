// Stand-in for the registry classes of OpenNETCF's Smart Device Framework (OpenNETCF.Win32),
// which no package registry serves. Only the members GALSAREX calls are here; each hands on to
// Microsoft.Win32.Registry (Mono keeps that registry as files under the user's home).
using System;

namespace OpenNETCF.Win32
{
    public sealed class Registry
    {
        public static readonly RegistryKey CurrentUser = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);

        private Registry()
        {
        }
    }

    public sealed class RegistryKey
    {
        private Microsoft.Win32.RegistryKey m_key;

        internal RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            m_key = key;
        }

        private static RegistryKey Wrap(Microsoft.Win32.RegistryKey key)
        {
            return key == null ? null : new RegistryKey(key);
        }

        /// <summary>
        /// Returns null when the key does not exist.
        /// </summary>
        public RegistryKey OpenSubKey(string name, bool writable)
        {
            return Wrap(m_key.OpenSubKey(name, writable));
        }

        public RegistryKey CreateSubKey(string name)
        {
            return Wrap(m_key.CreateSubKey(name));
        }

        public void SetValue(string name, object value)
        {
            m_key.SetValue(name, value);
        }

        /// <summary>
        /// Returns null when the value does not exist.
        /// </summary>
        public object GetValue(string name)
        {
            return m_key.GetValue(name);
        }

        /// <summary>
        /// Writes pending changes and releases the key.
        /// </summary>
        public void Close()
        {
            m_key.Close();
        }
    }
}
