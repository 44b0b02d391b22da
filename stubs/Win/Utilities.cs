// Stand-in for the maker's Infragistics.Win assembly: shared helpers, system metrics and value lists.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	public static class Utilities
	{
		/// <summary>Asks .NET's LicenseManager for the type's licence; it throws a LicenseException when the licence is refused.</summary>
		public static UltraLicense ValidateLicense(Type type, object instance)
		{
			return (UltraLicense)LicenseManager.Validate(type, instance);
		}

		public static bool CanAssert
		{
			get { return AppDomain.CurrentDomain.IsFullyTrusted; }
		}

		public static Control GetParent(Control control)
		{
			return control != null ? control.Parent : null;
		}

		/// <summary>Resolves a control's back colour in the given order from its role and its appearance, else its own colour.</summary>
		public static Color ResolveControlBackColor(UIRole role, ResolutionOrderInfo order, AppearanceBase appearance, Color controlBackColor, bool enabled)
		{
			AppearanceData data = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;
			RoleState state = RoleState.Normal;

			if (order.UseStyleBefore && role != null)
				role.ResolveAppearance(ref data, ref requestedProps, state);

			if (order.UseControlInfo && appearance != null)
				appearance.MergeData(ref data, ref requestedProps);

			if (order.UseStyleAfter && role != null)
				role.ResolveAppearance(ref data, ref requestedProps, state);

			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
				data.BackColor = controlBackColor.IsEmpty ? SystemColors.Control : controlBackColor;

			return data.BackColor;
		}

		/// <summary>Whether the BinaryFormatter may be used; when it may not, throws or returns false.</summary>
		public static bool VerifyBinaryFormatterEnabled(bool throwIfDisabled)
		{
			bool enabled;
			if (!AppContext.TryGetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", out enabled))
				enabled = true;

			if (!enabled && throwIfDisabled)
				throw new NotSupportedException("The BinaryFormatter is disabled.");

			return enabled;
		}

		public static double GetDistance(Point point1, Point point2)
		{
			double dx = point1.X - point2.X;
			double dy = point1.Y - point2.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		public static int GetZoomedValue(int value, float zoomFactor, bool roundUp)
		{
			double zoomed = value * (double)zoomFactor;
			return (int)(roundUp ? Math.Ceiling(zoomed) : Math.Round(zoomed));
		}

		public static void AddMessageFilter(IMessageFilter filter)
		{
			Application.AddMessageFilter(filter);
		}

		public static void RemoveMessageFilter(IMessageFilter filter)
		{
			Application.RemoveMessageFilter(filter);
		}
	}

	/// <summary>System metrics for a control; the stand-in does not scale them for the control's DPI.</summary>
	public static class ScaledSystemInformation
	{
		public static int GetVerticalScrollBarWidth(Control control)
		{
			return SystemInformation.VerticalScrollBarWidth;
		}

		public static int GetHorizontalScrollBarHeight(Control control)
		{
			return SystemInformation.HorizontalScrollBarHeight;
		}
	}

	public class ValueList
	{
		private ValueListItemsCollection valueListItems = new ValueListItemsCollection();

		public ValueListItemsCollection ValueListItems { get { return this.valueListItems; } }
	}

	public class ValueListItemsCollection
	{
		private List<ValueListItem> items = new List<ValueListItem>();

		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.items.Add(item);
			return item;
		}

		public void Clear()
		{
			this.items.Clear();
		}
	}

	public class ValueListItem
	{
		private AppearanceBase appearance;

		public ValueListItem(object dataValue, string displayText)
		{
			this.DataValue = dataValue;
			this.DisplayText = displayText;
		}

		public object DataValue { get; private set; }

		public string DisplayText { get; private set; }

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.appearance = new AppearanceBase();

				return this.appearance;
			}
		}
	}
}
