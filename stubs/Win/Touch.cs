// Stand-in for the maker's Infragistics.Win.Touch: the types a gesture consumer is called with.
// The gesture engine, which reads touch input and calls the consumer, is not part of the stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Touch
{
	public interface ISelectableItem
	{
	}

	/// <summary>
	/// Zoom is the only gesture named here, while the library's enumeration names further gestures,
	/// such as pan.
	/// </summary>
	public enum Gesture
	{
		Zoom,
	}

	/// <summary>The ids of the gesture events; the stand-in raises none.</summary>
	public enum GestureEventIds
	{
	}

	[Flags]
	public enum GestureModes
	{
		None = 0,
		AllowHorizontalGestureDuringiViewAxisPan = 0x1,
		AllowVerticalGestureDuringiViewAxisPan = 0x2,
		AllowRailsZControl = 0x4,
		AllowPanZControl = 0x8,
		AllowZoomZControl = 0x10,
	}

	[Flags]
	public enum SupportedPanningActions
	{
		None = 0,
		Horizontal = 0x1,
		Vertical = 0x2,
	}

	public class GestureInfo
	{
		public GestureInfo(ScrollBarInfo horizontalScrollBarInfo, ScrollBarInfo verticalScrollBarInfo, GestureModes gestureModes, UIElement containerElement)
		{
			this.HorizontalScrollBarInfo = horizontalScrollBarInfo;
			this.VerticalScrollBarInfo = verticalScrollBarInfo;
			this.GestureModes = gestureModes;
			this.ContainerElement = containerElement;
		}

		public ScrollBarInfo HorizontalScrollBarInfo { get; private set; }

		public ScrollBarInfo VerticalScrollBarInfo { get; private set; }

		public GestureModes GestureModes { get; private set; }

		public UIElement ContainerElement { get; private set; }
	}

	public class GestureEventArgs : EventArgs
	{
		public GestureEventArgs(Gesture gesture)
		{
			this.Gesture = gesture;
		}

		public Gesture Gesture { get; private set; }
	}

	public class ZoomGestureEventArgs : GestureEventArgs
	{
		public ZoomGestureEventArgs(int distance, Point origin, Point center)
			: base(Gesture.Zoom)
		{
			this.Distance = distance;
			this.Origin = origin;
			this.Center = center;
		}

		/// <summary>The distance between the two touch points.</summary>
		public int Distance { get; private set; }

		public Point Origin { get; private set; }

		public Point Center { get; private set; }
	}

	public interface IGestureConsumer
	{
		int ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items);
		int ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels);
		GestureInfo GetGestureInfo(Point clientPos);
		bool StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType);
		bool GesturesEnabled { get; }
		bool SupportsPressAndHold(Point clientPos);
		SupportedPanningActions GetSupportedPanningActions(UIElement containerElement, Point clientPos);
		void StartGesture(Gesture gesture);
		void RaiseEvent(GestureEventIds eventId, EventArgs eventArgs);
		bool PerformDefaultAction(GestureEventArgs eventArgs);
	}
}
