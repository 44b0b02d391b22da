using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The values of one of the scroll bars of an <see cref="UltraPanel"/>'s client area. A change is
	/// reported to the panel; a new <see cref="Value"/> scrolls the client area as the scroll bar would.
	/// </summary>
	public class ScrollProperties : SubObjectBase
	{
		#region Member Variables

		private UltraPanel panel;
		private System.Windows.Forms.ScrollProperties scrollProperties;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Wraps the client area's WinForms scroll properties; the panel's
		/// HorizontalScrollProperties and VerticalScrollProperties each create one instance and
		/// keep it until the panel is disposed.
		/// </summary>
		internal ScrollProperties( UltraPanel panel, System.Windows.Forms.ScrollProperties scrollProperties )
		{
			this.panel = panel;
			this.scrollProperties = scrollProperties;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Anything other than a VScrollProperties, namely the client area's HorizontalScroll,
		/// counts as horizontal.
		/// </summary>
		private bool IsVertical
		{
			get { return this.scrollProperties is VScrollProperties; }
		}

		/// <summary>
		/// The position of the scroll box.
		/// </summary>
		public int Value
		{
			get { return this.scrollProperties.Value; }
			set
			{
				// An unchanged value returns early, so nothing scrolls and no change is reported.
				if ( value == this.Value )
					return;

				UltraPanelClientArea clientArea = this.panel.ClientArea;
				bool vertical = this.IsVertical;
				ScrollBarInfo scrollBarInfo = vertical ? clientArea.GetVerticalScrollbarInfo() : clientArea.GetHorizontalScrollbarInfo();

				// The value is not written to the WinForms object directly; it goes through the
				// client area as a thumb drag to that position, so the content scrolls with it.
				// Nothing is clamped here; UltraPanel's SetScrollValue clamps before setting.
				clientArea.UpdateScrollInfo( new ScrollEventArgs( ScrollEventType.ThumbPosition, value ), vertical, scrollBarInfo );

				this.NotifyPropChange( PanelPropertyIds.Value );
			}
		}

		/// <summary>
		/// The lower limit of the scrollable range.
		/// </summary>
		public int Minimum
		{
			get { return this.scrollProperties.Minimum; }
			set
			{
				if ( value == this.Minimum )
					return;

				// The WinForms setter runs before the notification, so a value it rejects is never
				// reported.
				this.scrollProperties.Minimum = value;
				this.NotifyPropChange( PanelPropertyIds.Minimum );
			}
		}

		/// <summary>
		/// The upper limit of the scrollable range.
		/// </summary>
		public int Maximum
		{
			get { return this.scrollProperties.Maximum; }
			set
			{
				if ( value == this.Maximum )
					return;

				this.scrollProperties.Maximum = value;
				this.NotifyPropChange( PanelPropertyIds.Maximum );
			}
		}

		/// <summary>
		/// The distance the scroll box moves when a scroll arrow is clicked.
		/// </summary>
		public int SmallChange
		{
			get { return this.scrollProperties.SmallChange; }
			set
			{
				if ( value == this.SmallChange )
					return;

				this.scrollProperties.SmallChange = value;
				this.NotifyPropChange( PanelPropertyIds.SmallChange );
			}
		}

		/// <summary>
		/// The distance the scroll box moves when the scroll track is clicked.
		/// </summary>
		public int LargeChange
		{
			get { return this.scrollProperties.LargeChange; }
			set
			{
				if ( value == this.LargeChange )
					return;

				this.scrollProperties.LargeChange = value;
				this.NotifyPropChange( PanelPropertyIds.LargeChange );
			}
		}

		/// <summary>
		/// Whether the scroll bar is visible.
		/// </summary>
		public bool Visible
		{
			get { return this.scrollProperties.Visible; }
			set
			{
				if ( value == this.Visible )
					return;

				this.scrollProperties.Visible = value;
				this.NotifyPropChange( PanelPropertyIds.Visible );
			}
		}

		#endregion // Properties
	}
}
