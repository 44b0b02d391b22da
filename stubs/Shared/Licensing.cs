// Stand-in for the maker's Infragistics.Shared assembly: the licence types.
// The stand-in licence provider grants no licence, so .NET's LicenseManager refuses every licensed class.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>A licence granted by <see cref="UltraLicenseProvider"/>; the stand-in never grants one.</summary>
	public abstract class UltraLicense : License
	{
	}

	/// <summary>A component that holds the licence it was validated with.</summary>
	public interface IUltraLicensedComponent
	{
		UltraLicense License { get; }
	}

	/// <summary>
	/// Stand-in for the maker's licence provider: it always refuses, so
	/// LicenseManager.Validate throws a LicenseException.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return null;
		}
	}
}
