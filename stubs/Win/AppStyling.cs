// Stand-in for the maker's Infragistics.Win assembly: application styling.
// No style library is ever loaded, so roles resolve nothing and control settings decide.
using System;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.AppStyling
{
	public enum RoleState
	{
		Normal,
	}

	public class UIRole
	{
		public UIRole(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		/// <summary>Resolves the values the loaded style gives the role; with no style loaded, none.</summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
		{
		}
	}

	public class ResolutionOrderInfo
	{
		public ResolutionOrderInfo(bool useStyleBefore, bool useControlInfo, bool useStyleAfter)
		{
			this.UseStyleBefore = useStyleBefore;
			this.UseControlInfo = useControlInfo;
			this.UseStyleAfter = useStyleAfter;
		}

		public bool UseStyleBefore { get; private set; }

		public bool UseControlInfo { get; private set; }

		public bool UseStyleAfter { get; private set; }
	}

	/// <summary>A component's roles and the style values cached for it.</summary>
	public abstract class ComponentRole
	{
		private object[] cachedValues = new object[0];
		private UIRole[] roles;

		protected ComponentRole(object component, string name)
		{
			this.Component = component;
			this.Name = name;
		}

		public object Component { get; private set; }

		public string Name { get; private set; }

		public int PropertiesCacheCount
		{
			get { return this.cachedValues.Length; }
			set { this.cachedValues = new object[value]; }
		}

		/// <summary>The names of the roles the component supports, sorted.</summary>
		protected virtual string[] GetRoleNames()
		{
			return new string[0];
		}

		/// <summary>Called by the styling engine when the application style changes.</summary>
		protected virtual void OnStyleChanged()
		{
		}

		internal UIRole GetRole(string roleName)
		{
			string[] names = this.GetRoleNames();
			int index = Array.BinarySearch(names, roleName, StringComparer.Ordinal);
			if (index < 0)
				return null;

			if (this.roles == null)
				this.roles = new UIRole[names.Length];

			if (this.roles[index] == null)
				this.roles[index] = new UIRole(roleName);

			return this.roles[index];
		}

		internal object[] CachedValues { get { return this.cachedValues; } }
	}
}

namespace Infragistics.Win
{
	public static class StyleUtils
	{
		public enum Role
		{
			UltraPanel,
		}

		public enum CachedProperty
		{
			BorderStyle,
		}

		public enum ComponentType
		{
			UltraPanel,
		}

		/// <summary>Control settings first, then the style.</summary>
		public static ResolutionOrderInfo GetResolutionOrder(UltraControlBase control)
		{
			return new ResolutionOrderInfo(false, true, true);
		}

		public static UIRole GetRole(UltraControlBase control, Role role)
		{
			return control.ComponentRole.GetRole(role.ToString());
		}

		public static string GetComponentName(ComponentType componentType)
		{
			return componentType.ToString();
		}

		public static string[] GetSortedRoleNamesForCaching()
		{
			string[] names = Enum.GetNames(typeof(Role));
			Array.Sort(names, StringComparer.Ordinal);
			return names;
		}

		public static void DirtyCachedPropertyVals(UltraControlBase control)
		{
			Array.Clear(control.ComponentRole.CachedValues, 0, control.ComponentRole.CachedValues.Length);
		}

		public static bool GetCachedPropertyVal(UltraControlBase control, CachedProperty property, out object value)
		{
			value = control.ComponentRole.CachedValues[(int)property];
			return value != null;
		}

		/// <summary>Resolves the border style (the control's, else the default), caches it and returns it.</summary>
		public static object CacheBorderStylePropertyValue(UltraControlBase control, CachedProperty property, UIRole role,
			UIElementBorderStyle value, UIElementBorderStyle defaultValue)
		{
			object resolved = value != UIElementBorderStyle.Default ? value : defaultValue;
			control.ComponentRole.CachedValues[(int)property] = resolved;
			return resolved;
		}
	}
}
