namespace Utility
{
	using System;
	using System.Collections;
	using Microsoft.Win32;

	/// <summary>
	/// Reads and writes the values the programs keep in the registry: under a root key (HKLM, HKCU),
	/// a sub key path and a value name. A value that is not there reads as 0, null or an empty list.
	/// </summary>
	public class clsRegistry
	{
		public string GetStringValue(RegistryKey rootKey, string subKey, string name)
		{
			object value = GetValue(rootKey, subKey, name);
			// A missing sub key or value gives null; any other value gives its ToString.
			return value == null ? null : value.ToString();
		}

		public uint GetDWORDValue(RegistryKey rootKey, string subKey, string name)
		{
			object value = GetValue(rootKey, subKey, name);
			// Convert.ToInt64 accepts a DWORD stored as int or a numeric string, and the unchecked
			// cast keeps the low 32 bits: -1 reads as 4294967295.
			return value == null ? 0 : unchecked((uint)Convert.ToInt64(value));
		}

		public void GetMultiStringValue(RegistryKey rootKey, string subKey, string name, ArrayList values)
		{
			// A value of another kind adds nothing, and values is appended to, never cleared.
			string[] strings = GetValue(rootKey, subKey, name) as string[];
			if (strings != null)
			{
				values.AddRange(strings);
			}
		}

		public void SetStringValue(RegistryKey rootKey, string subKey, string name, string value)
		{
			SetValue(rootKey, subKey, name, value, RegistryValueKind.String);
		}

		/// <summary>
		/// A negative int is stored as its DWORD bits and reads back through GetDWORDValue as a
		/// large uint.
		/// </summary>
		public void SetDWORDValue(RegistryKey rootKey, string subKey, string name, int value)
		{
			SetValue(rootKey, subKey, name, value, RegistryValueKind.DWord);
		}

		public void SetMultiStringValue(RegistryKey rootKey, string subKey, string name, ArrayList values)
		{
			// Every entry must be a string, or ToArray throws before anything is written.
			SetValue(rootKey, subKey, name, values.ToArray(typeof(string)), RegistryValueKind.MultiString);
		}

		private object GetValue(RegistryKey rootKey, string subKey, string name)
		{
			// OpenSubKey opens read-only and gives null when the path is not there.
			using (RegistryKey key = rootKey.OpenSubKey(subKey))
			{
				return key == null ? null : key.GetValue(name);
			}
		}

		/// <summary>
		/// A write that the user may not make (HKLM for a normal user, HKEY_DYN_DATA where there is none) is let pass.
		/// </summary>
		private void SetValue(RegistryKey rootKey, string subKey, string name, object value, RegistryValueKind kind)
		{
			try
			{
				// CreateSubKey opens the path or creates every missing key on it, writable.
				using (RegistryKey key = rootKey.CreateSubKey(subKey))
				{
					key.SetValue(name, value, kind);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
