using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The mouse messages that an <see cref="UltraZoomPanel"/> intercepts while the Ctrl key is down.
	/// </summary>
	[Flags]
	public enum ZoomPanelMessages
	{
		/// <summary>The mouse wheel zooms the panel.</summary>
		MouseWheelZoom = 0x1,
		/// <summary>Dragging with the left mouse button pans the panel.</summary>
		MousePan = 0x2,
	}

	/// <summary>
	/// The ids with which <see cref="ZoomProperties"/> reports its changes.
	/// </summary>
	public enum ZoomPropertyIds
	{
		/// <summary>ZoomProperties.ZoomFactor</summary>
		ZoomFactor,
		/// <summary>ZoomProperties.MinZoomFactor</summary>
		MinZoomFactor,
		/// <summary>ZoomProperties.MaxZoomFactor</summary>
		MaxZoomFactor,
		/// <summary>ZoomProperties.AllowPanningWithGestures</summary>
		AllowPanningWithGestures,
		/// <summary>ZoomProperties.AllowZoomingWithGestures</summary>
		AllowZoomingWithGestures,
		/// <summary>ZoomProperties.InterceptedMessages</summary>
		InterceptedMessages,
	}

	/// <summary>
	/// Configures the zooming and panning of an <see cref="UltraZoomPanel"/>.
	/// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class ZoomProperties : SubObjectBase
	{
		#region Member Variables

		private const float DefaultZoomFactor = 1f;
		private const float DefaultMinZoomFactor = 0.1f;
		private const float DefaultMaxZoomFactor = 10f;
		/// <summary>
		/// These constants feed the DefaultValue attributes as well as ShouldSerialize and Reset,
		/// so changing a default here changes it everywhere.
		/// </summary>
		private const ZoomPanelMessages DefaultInterceptedMessages = ZoomPanelMessages.MouseWheelZoom | ZoomPanelMessages.MousePan;

		private float zoomFactor = DefaultZoomFactor;
		private float minZoomFactor = DefaultMinZoomFactor;
		private float maxZoomFactor = DefaultMaxZoomFactor;
		private bool allowPanningWithGestures = true;
		private bool allowZoomingWithGestures = true;
		private ZoomPanelMessages interceptedMessages = DefaultInterceptedMessages;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The factor by which the child controls are scaled; a value that is set is kept between
		/// <see cref="MinZoomFactor"/> and <see cref="MaxZoomFactor"/>.
		/// </summary>
		[DefaultValue( DefaultZoomFactor )]
		public float ZoomFactor
		{
			get { return this.zoomFactor; }
			set
			{
				// Math.Max is applied last, so a minimum above the maximum wins. With the default
				// bounds, 20 becomes 10 and 0.05 becomes 0.1.
				value = Math.Max( this.minZoomFactor, Math.Min( value, this.maxZoomFactor ) );

				// A value that clamps to the current one raises no change notification.
				if ( value == this.zoomFactor )
					return;

				this.zoomFactor = value;
				this.NotifyPropChange( ZoomPropertyIds.ZoomFactor );
			}
		}

		/// <summary>
		/// The smallest zoom factor.
		/// </summary>
		[DefaultValue( DefaultMinZoomFactor )]
		public float MinZoomFactor
		{
			get { return this.minZoomFactor; }
			set
			{
				if ( value == this.minZoomFactor )
					return;

				// The current ZoomFactor is not clamped again here; the new bound only limits
				// later sets.
				this.minZoomFactor = value;
				this.NotifyPropChange( ZoomPropertyIds.MinZoomFactor );
			}
		}

		/// <summary>
		/// The largest zoom factor.
		/// </summary>
		[DefaultValue( DefaultMaxZoomFactor )]
		public float MaxZoomFactor
		{
			get { return this.maxZoomFactor; }
			set
			{
				if ( value == this.maxZoomFactor )
					return;

				// As with MinZoomFactor, the current ZoomFactor is left as it is.
				this.maxZoomFactor = value;
				this.NotifyPropChange( ZoomPropertyIds.MaxZoomFactor );
			}
		}

		/// <summary>
		/// Whether a pan gesture scrolls the panel.
		/// </summary>
		[DefaultValue( true )]
		public bool AllowPanningWithGestures
		{
			get { return this.allowPanningWithGestures; }
			set
			{
				if ( value == this.allowPanningWithGestures )
					return;

				this.allowPanningWithGestures = value;
				this.NotifyPropChange( ZoomPropertyIds.AllowPanningWithGestures );
			}
		}

		/// <summary>
		/// Whether a zoom gesture zooms the panel.
		/// </summary>
		[DefaultValue( true )]
		public bool AllowZoomingWithGestures
		{
			get { return this.allowZoomingWithGestures; }
			set
			{
				if ( value == this.allowZoomingWithGestures )
					return;

				this.allowZoomingWithGestures = value;
				this.NotifyPropChange( ZoomPropertyIds.AllowZoomingWithGestures );
			}
		}

		/// <summary>
		/// The mouse messages that the panel intercepts, also from its child controls, while the Ctrl key is down.
		/// </summary>
		[DefaultValue( DefaultInterceptedMessages )]
		public ZoomPanelMessages InterceptedMessages
		{
			get { return this.interceptedMessages; }
			set
			{
				if ( value == this.interceptedMessages )
					return;

				this.interceptedMessages = value;
				this.NotifyPropChange( ZoomPropertyIds.InterceptedMessages );
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Whether the mouse may zoom the panel with its wheel (<paramref name="mouseWheel"/> true) or pan it by
		/// dragging (false): the message is intercepted and the Ctrl key is down.
		/// </summary>
		public bool MouseInteractionIsAllowed( bool mouseWheel )
		{
			ZoomPanelMessages message = mouseWheel ? ZoomPanelMessages.MouseWheelZoom : ZoomPanelMessages.MousePan;

			// Both conditions must hold, so a message left out of InterceptedMessages is never
			// allowed. Control.ModifierKeys reads the keyboard when this is called, not when the
			// mouse message was sent.
			return ( this.interceptedMessages & message ) != 0
				&& ( Control.ModifierKeys & Keys.Control ) == Keys.Control;
		}

		/// <summary>
		/// Returns true if any property differs from its default.
		/// </summary>
		public bool ShouldSerialize()
		{
			// The float comparisons are exact, so only a value equal to the default constant
			// counts as unchanged. A non-null Tag alone is enough to make this return true.
			return this.zoomFactor != DefaultZoomFactor
				|| this.minZoomFactor != DefaultMinZoomFactor
				|| this.maxZoomFactor != DefaultMaxZoomFactor
				|| !this.allowPanningWithGestures
				|| !this.allowZoomingWithGestures
				|| this.interceptedMessages != DefaultInterceptedMessages
				|| this.ShouldSerializeTag();
		}

		/// <summary>
		/// Resets every property to its default.
		/// </summary>
		public void Reset()
		{
			// The bounds are restored before ZoomFactor so the default is clamped against the
			// default bounds. With a minimum of 2 left in place, setting 1 would give 2.
			this.MinZoomFactor = DefaultMinZoomFactor;
			this.MaxZoomFactor = DefaultMaxZoomFactor;
			this.ZoomFactor = DefaultZoomFactor;
			this.AllowPanningWithGestures = true;
			this.AllowZoomingWithGestures = true;
			this.InterceptedMessages = DefaultInterceptedMessages;
			this.Tag = null;
		}

		#endregion // Methods
	}
}
