/*
 * Keeps application settings as registry values under HKEY_CURRENT_USER, using regSubKey as the
 * one piece of state both directions share; it must be set before the first load or save.
 * GetPropertyValues opens that key read-only and fills each requested property from a value of the
 * same name, leaving the property's default when there is none. SetPropertyValues creates the key
 * if needed and writes back only the values marked changed.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using Microsoft.Win32;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// Keeps user settings as text values under HKEY_CURRENT_USER\regSubKey, which a subclass sets.
	/// A setting without a value there has its default.
	/// </summary>
	public class EldeniaRegistrySettingsProvider : SettingsProvider
	{
		protected string regSubKey;

		public override string ApplicationName
		{
			// The setter ignores its value, so the name always comes from
			// TravelEngine.GetProductName().
			get { return TravelEngine.GetProductName(); }
			set { }
		}

		public override void Initialize(string name, NameValueCollection config)
		{
			// The base Initialize rejects a null or empty name, so the class name stands in for
			// one.
			base.Initialize(String.IsNullOrEmpty(name) ? GetType().Name : name, config);
		}

		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
		{
			SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regSubKey))
			{
				foreach (SettingsProperty property in collection)
				{
					SettingsPropertyValue value = new SettingsPropertyValue(property);
					// OpenSubKey gives null when the key does not exist yet, so on first run every
					// property keeps its default.
					object stored = (key != null) ? key.GetValue(property.Name) : null;
					if (stored != null)
						value.SerializedValue = stored;
					// Marking each loaded value clean means a later save writes only settings
					// changed after loading.
					value.IsDirty = false;
					values.Add(value);
				}
			}
			return values;
		}

		public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regSubKey))
			{
				foreach (SettingsPropertyValue value in collection)
				{
					if (value.IsDirty)
						key.SetValue(value.Name, value.SerializedValue);
				}
			}
		}
	}
}
