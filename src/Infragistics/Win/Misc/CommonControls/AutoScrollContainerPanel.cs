using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc.CommonControls
{
	/// <summary>
	/// The scrollable panel that hosts the child controls of an <see cref="IAutoScrollControl"/>. Its scroll
	/// positions are mirrored in <see cref="ScrollBarInfo"/> objects, from which the owner draws its own scroll bars.
	/// </summary>
	public class AutoScrollContainerPanel : Panel
	{
		#region Member Variables

		private IAutoScrollControl owner;
		private ScrollBarInfo horizontalScrollBarInfo;
		private ScrollBarInfo verticalScrollBarInfo;

		#endregion // Member Variables

		#region Constructor

		internal AutoScrollContainerPanel( IAutoScrollControl owner )
		{
			this.owner = owner;
			// PanelName is virtual and is read here, so an override runs before the derived
			// constructor's body and must not rely on fields that body sets.
			this.Name = this.PanelName;
		}

		#endregion // Constructor

		#region Properties

		internal IAutoScrollControl Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// The name of the class, for the messages of the exceptions that the panel throws.
		/// </summary>
		internal virtual string ExceptionClassName
		{
			get { return typeof(AutoScrollContainerPanel).Name; }
		}

		/// <summary>
		/// The name given to the panel.
		/// </summary>
		internal virtual string PanelName
		{
			get { return "ContainerPanel"; }
		}

		/// <summary>
		/// Whether the panel may call unmanaged code, which it needs to hide the native scroll bars
		/// so that the owner's scroll bars stand in their place.
		/// </summary>
		internal virtual bool IsFullTrust
		{
			get { return false; }
		}

		internal bool IsHorizontalScrollbarVisible
		{
			get { return this.HScroll; }
		}

		internal bool IsVerticalScrollbarVisible
		{
			get { return this.VScroll; }
		}

		#endregion // Properties

		#region Internal Setters

		internal void InternalSetSize( Size size )
		{
			this.Size = size;
		}

		internal void InternalSetLocation( Point location )
		{
			this.Location = location;
		}

		internal void InternalSetBounds( Rectangle bounds )
		{
			this.Bounds = bounds;
		}

		internal void InternalSetAutoSize( bool autoSize )
		{
			this.AutoSize = autoSize;
		}

		internal void InternalSetAutoScroll( bool autoScroll )
		{
			this.AutoScroll = autoScroll;
		}

		internal void InternalSetAutoScrollMargin( Size margin )
		{
			this.AutoScrollMargin = margin;
		}

		internal void InternalSetAutoScrollMinSize( Size minSize )
		{
			this.AutoScrollMinSize = minSize;
		}

		internal void InternalSetAutoSizeMode( AutoSizeMode autoSizeMode )
		{
			this.AutoSizeMode = autoSizeMode;
		}

		internal void InternalSetBackColor( Color backColor )
		{
			this.BackColor = backColor;
		}

		internal Size InternalGetPreferredSize( Size proposedSize )
		{
			return base.GetPreferredSize( proposedSize );
		}

		#endregion // Internal Setters

		#region Scroll Bar Infos

		internal ScrollBarInfo GetHorizontalScrollbarInfo()
		{
			return this.GetScrollbarInfo( false, ref this.horizontalScrollBarInfo );
		}

		internal ScrollBarInfo GetVerticalScrollbarInfo()
		{
			return this.GetScrollbarInfo( true, ref this.verticalScrollBarInfo );
		}

		/// <summary>
		/// Creates the info on first use and subscribes to its Scroll only then, so the handler is
		/// attached once. Every call re-copies the panel's values, so callers always get a current
		/// info.
		/// </summary>
		private ScrollBarInfo GetScrollbarInfo( bool vertical, ref ScrollBarInfo scrollBarInfo )
		{
			if ( scrollBarInfo == null )
			{
				scrollBarInfo = new ScrollBarInfo( vertical ? Orientation.Vertical : Orientation.Horizontal );
				scrollBarInfo.Scroll += new ScrollEventHandler( this.OnScrollBarInfoScroll );
			}

			this.InitializeScrollInfo( vertical, scrollBarInfo );
			return scrollBarInfo;
		}

		private void OnScrollBarInfoScroll( object sender, ScrollEventArgs e )
		{
			ScrollBarInfo scrollBarInfo = (ScrollBarInfo)sender;
			// Any sender other than the vertical info is treated as horizontal.
			this.UpdateScrollInfo( e, scrollBarInfo == this.verticalScrollBarInfo, scrollBarInfo );
		}

		/// <summary>
		/// Brings the scroll bar info in step with the panel's scroll properties.
		/// </summary>
		internal virtual void InitializeScrollInfo( bool vertical, ScrollBarInfo scrollBarInfo )
		{
			this.SyncScrollInfo( vertical, scrollBarInfo );
		}

		internal void SyncScrollInfo( bool vertical, ScrollBarInfo scrollBarInfo )
		{
			System.Windows.Forms.ScrollProperties properties = this.GetScrollProperties( vertical );

			// The range and step sizes are copied before Value, so Value is set against the
			// panel's current range rather than the info's previous one.
			scrollBarInfo.Minimum = properties.Minimum;
			scrollBarInfo.Maximum = properties.Maximum;
			scrollBarInfo.SmallChange = properties.SmallChange;
			scrollBarInfo.LargeChange = properties.LargeChange;
			scrollBarInfo.Value = properties.Value;
			scrollBarInfo.Enabled = properties.Enabled;
		}

		/// <summary>
		/// Scrolls the panel to the value of the scroll event and raises the Scroll event.
		/// </summary>
		internal virtual void UpdateScrollInfo( ScrollEventArgs e, bool vertical, ScrollBarInfo scrollBarInfo )
		{
			this.ApplyScroll( e, vertical, scrollBarInfo );
		}

		internal void ApplyScroll( ScrollEventArgs e, bool vertical, ScrollBarInfo scrollBarInfo )
		{
			System.Windows.Forms.ScrollProperties properties = this.GetScrollProperties( vertical );

			int oldValue = properties.Value;
			// The highest reachable value is Maximum - LargeChange + 1, the position at which the
			// last page fills the view. With Minimum 0, Maximum 99 and LargeChange 10, a request
			// for 95 becomes 90 and one for -5 becomes 0.
			int newValue = Math.Max( properties.Minimum, Math.Min( e.NewValue, properties.Maximum - properties.LargeChange + 1 ) );

			properties.Value = newValue;
			// The clamped value is written back so the caller's event args and the info report
			// where the panel actually went.
			e.NewValue = newValue;
			scrollBarInfo.Value = newValue;

			// The raised event carries the value from before the change as its old value.
			this.OnScroll( new ScrollEventArgs( e.Type, oldValue, newValue,
				vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll ) );

			this.DirtyOwnerElement();
		}

		private System.Windows.Forms.ScrollProperties GetScrollProperties( bool vertical )
		{
			if ( vertical )
				return this.VerticalScroll;

			return this.HorizontalScroll;
		}

		#endregion // Scroll Bar Infos

		#region Owner Notifications

		/// <summary>
		/// Dirties the owner's element so that the scroll bars it draws are positioned again.
		/// </summary>
		internal virtual void DirtyOwnerElement()
		{
			this.owner.ControlElement.DirtyChildElements();
		}

		internal void OnScrollBarLookChanged()
		{
			this.DirtyOwnerElement();
		}

		/// <summary>
		/// Adjusts the scroll bars and lets the owner place its own scroll bars again.
		/// </summary>
		/// <param name="displayScrollbars">Whether the scroll bars are displayed.</param>
		protected override void AdjustFormScrollbars( bool displayScrollbars )
		{
			base.AdjustFormScrollbars( displayScrollbars );

			// The owner is dirtied after the base call, so it lays out its scroll bars from the
			// panel's adjusted state.
			this.owner.DirtyControlElement();
		}

		#endregion // Owner Notifications
	}
}
