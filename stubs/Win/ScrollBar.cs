// Stand-in for the maker's Infragistics.Win.UltraWinScrollBar: scroll-bar values, looks and elements.
using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Only the two small steps exist here, while the library's scroll actions also include large
	/// steps and moves to either end.
	/// </summary>
	public enum ScrollBarAction
	{
		SmallIncrement,
		SmallDecrement,
	}

	/// <summary>The values of a scroll bar; an action raises Scroll, whose handler applies the new value.</summary>
	public class ScrollBarInfo
	{
		public ScrollBarInfo(Orientation orientation)
		{
			this.Orientation = orientation;
			this.SmallChange = 1;
			this.LargeChange = 10;
			this.Maximum = 100;
			this.Enabled = true;
		}

		public event ScrollEventHandler Scroll;

		public Orientation Orientation { get; private set; }

		public int Minimum { get; set; }

		public int Maximum { get; set; }

		public int Value { get; set; }

		public int SmallChange { get; set; }

		public int LargeChange { get; set; }

		public bool Enabled { get; set; }

		/// <summary>The largest value the thumb can be dragged to.</summary>
		public int MaximumDragValue
		{
			get { return Math.Max(this.Minimum, this.Maximum - this.LargeChange + 1); }
		}

		public bool EnabledResolved
		{
			get { return this.Enabled && this.MaximumDragValue > this.Minimum; }
		}

		public void PerformAction(ScrollBarAction action)
		{
			bool increment = action == ScrollBarAction.SmallIncrement;
			int newValue = this.Value + (increment ? this.SmallChange : -this.SmallChange);
			newValue = Math.Max(this.Minimum, Math.Min(newValue, this.MaximumDragValue));

			ScrollEventArgs e = new ScrollEventArgs(
				increment ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement,
				this.Value, newValue,
				this.Orientation == Orientation.Horizontal ? ScrollOrientation.HorizontalScroll : ScrollOrientation.VerticalScroll);

			ScrollEventHandler handler = this.Scroll;
			if (handler != null)
				handler(this, e);

			this.Value = e.NewValue;
		}
	}

	/// <summary>The look of scroll bars; the stand-in's look has no settings of its own, so the system sizes apply.</summary>
	public class ScrollBarLook : SubObjectBase
	{
		public bool ShouldSerialize()
		{
			return false;
		}

		public static int GetHorizontalScrollBarHeightResolved(Control control, ScrollBarLook look, ComponentRole role)
		{
			return ScaledSystemInformation.GetHorizontalScrollBarHeight(control);
		}

		public static int GetVerticalScrollBarWidthResolved(Control control, ScrollBarLook look, ComponentRole role)
		{
			return ScaledSystemInformation.GetVerticalScrollBarWidth(control);
		}

		public int GetHorizontalScrollBarHeightResolved(Control control, UltraControlBase owner)
		{
			return GetHorizontalScrollBarHeightResolved(control, this, owner.ComponentRole);
		}

		public int GetVerticalScrollBarWidthResolved(Control control, UltraControlBase owner)
		{
			return GetVerticalScrollBarWidthResolved(control, this, owner.ComponentRole);
		}
	}

	/// <summary>A scroll bar: a track holding a thumb placed by the scroll values.</summary>
	public class ScrollBarUIElement : UIElement
	{
		private ScrollBarInfo scrollInfo;

		public ScrollBarUIElement(UIElement parent, ScrollBarInfo scrollInfo)
			: base(parent)
		{
			this.scrollInfo = scrollInfo;
		}

		public Orientation Orientation { get { return this.scrollInfo.Orientation; } }

		internal ScrollBarInfo ScrollInfo { get { return this.scrollInfo; } }

		protected void Reset(ScrollBarInfo scrollInfo)
		{
			this.scrollInfo = scrollInfo;
			this.DirtyChildElements();
		}

		protected override void PositionChildElements()
		{
			if (this.childElementsCollection != null)
				this.childElementsCollection.DisposeElements();
			else
				this.childElementsCollection = new UIElementsCollection();

			ScrollTrackUIElement track = new ScrollTrackUIElement(this);
			track.Rect = this.Rect;
			this.childElementsCollection.Add(track);
		}
	}

	public class ScrollTrackUIElement : UIElement
	{
		public ScrollTrackUIElement(ScrollBarUIElement parent)
			: base(parent)
		{
		}

		protected override void PositionChildElements()
		{
			if (this.childElementsCollection != null)
				this.childElementsCollection.DisposeElements();
			else
				this.childElementsCollection = new UIElementsCollection();

			ScrollBarInfo info = ((ScrollBarUIElement)this.Parent).ScrollInfo;
			bool horizontal = info.Orientation == Orientation.Horizontal;
			int length = horizontal ? this.Rect.Width : this.Rect.Height;
			int range = Math.Max(1, info.Maximum - info.Minimum + 1);
			int thumbLength = Math.Min(length, Math.Max(8, length * info.LargeChange / range));
			int dragRange = info.MaximumDragValue - info.Minimum;
			int offset = dragRange > 0 ? (length - thumbLength) * (info.Value - info.Minimum) / dragRange : 0;

			ScrollThumbUIElement thumb = new ScrollThumbUIElement(this);
			thumb.Rect = horizontal
				? new System.Drawing.Rectangle(this.Rect.X + offset, this.Rect.Y, thumbLength, this.Rect.Height)
				: new System.Drawing.Rectangle(this.Rect.X, this.Rect.Y + offset, this.Rect.Width, thumbLength);
			this.childElementsCollection.Add(thumb);
		}
	}

	public class ScrollThumbUIElement : UIElement
	{
		public ScrollThumbUIElement(ScrollTrackUIElement parent)
			: base(parent)
		{
		}
	}
}
