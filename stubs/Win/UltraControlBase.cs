// Stand-in for the maker's Infragistics.Win assembly: the base of the maker's controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;

namespace Infragistics.Win
{
	public abstract class ControlBase : Control
	{
	}

	public class PropertyChangedEventArgs : EventArgs
	{
		public PropertyChangedEventArgs(PropChangeInfo changeInfo)
		{
			this.ChangeInfo = changeInfo;
		}

		public PropChangeInfo ChangeInfo { get; private set; }
	}

	/// <summary>A control drawn by its element tree, whose properties report their changes through NotifyPropChange.</summary>
	public abstract class UltraControlBase : ControlBase
	{
		private ComponentRole componentRole;
		private int updateCount;

		static UltraControlBase()
		{
			GesturesEnabled = true;
		}

		/// <summary>Whether gestures are enabled for the controls that do not say otherwise.</summary>
		public static bool GesturesEnabled { get; set; }

		protected abstract ControlUIElementBase ControlUIElement { get; }

		protected abstract ComponentRole CreateComponentRole();

		public ComponentRole ComponentRole
		{
			get
			{
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();

				return this.componentRole;
			}
		}

		public AlphaBlendMode AlphaBlendMode { get; set; }

		public virtual bool SupportsZooming { get { return true; } }

		protected EventHandlerList EventsOptimized { get { return this.Events; } }

		protected void NotifyPropChange(object propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected void NotifyPropChange(object propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		/// <summary>
		/// This only repaints and raises no PropertyChanged event, unlike the library's
		/// UltraControlBase, which raises one for listeners.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>The control that receives the gesture messages; the stand-in has no gesture engine to attach to it.</summary>
		protected virtual Control GetGestureMessageControl()
		{
			return this;
		}

		/// <summary>The stand-in has no gesture engine and so no gesture events to raise.</summary>
		protected static void RaiseGestureEvent(Control control, GestureEventIds eventId, EventArgs eventArgs)
		{
		}

		public void BeginUpdate()
		{
			this.updateCount++;
		}

		public void EndUpdate()
		{
			if (this.updateCount > 0 && --this.updateCount == 0)
				this.Invalidate(true);
		}

		protected override void OnResize(EventArgs e)
		{
			this.ControlUIElement.Rect = this.ClientRectangle;
			this.ControlUIElement.DirtyChildElements();

			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.updateCount == 0)
			{
				this.ControlUIElement.Rect = this.ClientRectangle;
				this.ControlUIElement.Draw(e.Graphics, e.ClipRectangle, false, this.AlphaBlendMode);
			}

			base.OnPaint(e);
		}

		public class UltraControlAccessibleObject : ControlAccessibleObject
		{
			public UltraControlAccessibleObject(UltraControlBase control)
				: base(control)
			{
			}
		}
	}

	public class UltraControlRole : ComponentRole
	{
		public UltraControlRole(UltraControlBase control, string componentName)
			: base(control, componentName)
		{
		}
	}
}
