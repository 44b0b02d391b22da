// Stand-in for the maker's Infragistics.Shared assembly: the design-time and licence attributes.
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Shared
{
	/// <summary>A description whose text is the resource key it names.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string key) : base(key) { }
	}

	/// <summary>A category whose text is the resource key it names.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string key) : base(key) { }
	}

	/// <summary>Names the product a licensed class belongs to.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class UltraLicenseAttribute : Attribute
	{
		public UltraLicenseAttribute(string productName) { this.ProductName = productName; }

		public string ProductName { get; private set; }
	}

	/// <summary>The About dialog's editor; the stand-in shows no dialog.</summary>
	public class AboutDialogEditor : UITypeEditor
	{
	}
}
