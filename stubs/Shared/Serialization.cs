// Stand-in for the maker's Infragistics.Shared assembly: the serialization helpers.
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	public static class Utils
	{
		public static void SerializeProperty(SerializationInfo info, string name, object value)
		{
			info.AddValue(name, value);
		}

		/// <summary>Returns the entry's value as the given type, or the default value when the entry holds none.</summary>
		public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue)
		{
			object value = entry.Value;

			if (value == null)
				return defaultValue;

			if (type.IsInstanceOfType(value))
				return value;

			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
