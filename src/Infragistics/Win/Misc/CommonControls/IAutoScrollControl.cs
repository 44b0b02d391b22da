using System;
using System.Windows.Forms;

namespace Infragistics.Win.Misc.CommonControls
{
	/// <summary>
	/// Implemented by a control that hosts its child controls in an <see cref="AutoScrollContainerPanel"/>
	/// and draws the panel's scroll bars itself.
	/// </summary>
	public interface IAutoScrollControl
	{
		/// <summary>Whether the contents of the control can be scrolled.</summary>
		bool AutoScroll { get; set; }

		/// <summary>How the bounds of the control may grow.</summary>
		AutoSizeMode AutoSizeMode { get; set; }

		/// <summary>Dirties the control's element, unless the control prevents it.</summary>
		void DirtyControlElement();

		/// <summary>The control itself.</summary>
		Control Control { get; }

		/// <summary>The element that draws the control and the panel's scroll bars.</summary>
		ControlUIElementBase ControlElement { get; }

		/// <summary>Whether the control has more than one scrollable region.</summary>
		bool HasMultipleScrollRegions { get; }

		/// <summary>Whether a scroll bar look has been made for the control.</summary>
		bool HasScrollBarLook { get; }

		/// <summary>The name of the control.</summary>
		string Name { get; }

		/// <summary>The control's right-to-left setting, which puts the vertical scroll bar on the left.</summary>
		RightToLeft RightToLeft { get; }
	}
}
