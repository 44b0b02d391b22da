// Stand-in for the maker's Infragistics.Win assembly: the UI element tree that lays out, hit-tests and paints a control.
// The stand-in renderer fills back colours only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public abstract class UIElement : IDisposable
	{
		protected UIElementsCollection childElementsCollection;
		private UIElement parent;
		private Rectangle rect;
		private bool childElementsDirty = true;
		private bool disposed;
		private AccessibleObject accessibilityInstance;

		protected UIElement(UIElement parent)
		{
			this.parent = parent;
		}

		public UIElement Parent { get { return this.parent; } }

		public object PrimaryContext { get; set; }

		public bool Disposed { get { return this.disposed; } }

		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if (this.rect == value)
					return;

				this.rect = value;
				this.childElementsDirty = true;
			}
		}

		public virtual UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

		public Rectangle RectInsideBorders
		{
			get
			{
				Rectangle rectInsideBorders = this.rect;
				UIElementBorderStyle borderStyle = this.BorderStyle;

				if (borderStyle != UIElementBorderStyle.None && borderStyle != UIElementBorderStyle.Default)
					rectInsideBorders.Inflate(-1, -1);

				return rectInsideBorders;
			}
		}

		public virtual Control Control { get { return this.parent != null ? this.parent.Control : null; } }

		public bool Enabled { get { return this.Control == null || this.Control.Enabled; } }

		public virtual AppStyling.UIRole UIRole { get { return this.parent != null ? this.parent.UIRole : null; } }

		public AccessibleObject AccessibilityInstance
		{
			get
			{
				if (this.accessibilityInstance == null)
					this.accessibilityInstance = new UIElementAccessibleObject(this);

				return this.accessibilityInstance;
			}
		}

		protected virtual void PositionChildElements()
		{
		}

		public void DirtyChildElements()
		{
			this.childElementsDirty = true;

			if (this.Control != null)
				this.Control.Invalidate();
		}

		/// <summary>Positions the child elements when they are dirty, or always when forced.</summary>
		public void VerifyChildElements(bool force)
		{
			if (!force && !this.childElementsDirty)
				return;

			this.childElementsDirty = false;
			this.PositionChildElements();
		}

		public UIElement GetDescendant(Type type)
		{
			this.VerifyChildElements(false);

			if (this.childElementsCollection == null)
				return null;

			for (int i = 0; i < this.childElementsCollection.Count; i++)
			{
				UIElement child = this.childElementsCollection[i];
				if (type.IsInstanceOfType(child))
					return child;

				UIElement descendant = child.GetDescendant(type);
				if (descendant != null)
					return descendant;
			}

			return null;
		}

		/// <summary>Returns this element or the nearest of its ancestors of the given type.</summary>
		public UIElement GetAncestor(Type type)
		{
			for (UIElement element = this; element != null; element = element.parent)
			{
				if (type.IsInstanceOfType(element))
					return element;
			}

			return null;
		}

		/// <summary>Returns the innermost element under the point, or null when the point is outside this element.</summary>
		public UIElement ElementFromPoint(Point point)
		{
			this.VerifyChildElements(false);

			if (!this.rect.Contains(point))
				return null;

			if (this.childElementsCollection != null)
			{
				for (int i = this.childElementsCollection.Count - 1; i >= 0; i--)
				{
					UIElement element = this.childElementsCollection[i].ElementFromPoint(point);
					if (element != null)
						return element;
				}
			}

			return this;
		}

		/// <summary>Returns the accessible object of the element under the screen point.</summary>
		public AccessibleObject HitTest(int x, int y)
		{
			Control control = this.Control;
			UIElement element = control != null ? this.ElementFromPoint(control.PointToClient(new Point(x, y))) : null;

			return element != null ? element.AccessibilityInstance : null;
		}

		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && this.Control != null)
			{
				appearance.BackColor = this.Control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBackColor(ref drawParams.AppearanceData, this.rect, drawParams.InvalidRect, this.Enabled);
		}

		protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawImageBackground(ref drawParams.AppearanceData, this.rect, drawParams.InvalidRect, this.Enabled);
		}

		internal void DrawElement(Graphics graphics, Rectangle invalidRect)
		{
			this.VerifyChildElements(false);

			UIElementDrawParams drawParams = new UIElementDrawParams(graphics, invalidRect);
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientAlignment | AppearancePropFlags.ImageBackgroundOrigin;
			this.InitAppearance(ref drawParams.AppearanceData, ref requestedProps);
			this.DrawBackColor(ref drawParams);
			this.DrawImageBackground(ref drawParams);

			if (this.childElementsCollection == null)
				return;

			for (int i = 0; i < this.childElementsCollection.Count; i++)
			{
				UIElement child = this.childElementsCollection[i];
				if (child.rect.IntersectsWith(invalidRect))
					child.DrawElement(graphics, invalidRect);
			}
		}

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;

			if (this.childElementsCollection != null)
			{
				this.childElementsCollection.DisposeElements();
				this.childElementsCollection = null;
			}
		}

		private class UIElementAccessibleObject : AccessibleObject
		{
			private UIElement element;

			public UIElementAccessibleObject(UIElement element)
			{
				this.element = element;
			}

			public override Rectangle Bounds
			{
				get
				{
					Control control = this.element.Control;
					return control != null ? control.RectangleToScreen(this.element.Rect) : this.element.Rect;
				}
			}

			public override string Name { get { return this.element.GetType().Name; } }

			public override AccessibleObject Parent
			{
				get
				{
					Control control = this.element.Control;
					return control != null ? control.AccessibilityObject : null;
				}
			}
		}
	}

	public class UIElementsCollection
	{
		private List<UIElement> elements = new List<UIElement>();

		public int Count { get { return this.elements.Count; } }

		/// <summary>An element may be replaced by null to take it out of the collection before the collection is disposed.</summary>
		public UIElement this[int index]
		{
			get { return this.elements[index]; }
			set { this.elements[index] = value; }
		}

		public void Add(UIElement element)
		{
			this.elements.Add(element);
		}

		public void DisposeElements()
		{
			foreach (UIElement element in this.elements)
			{
				if (element != null)
					element.Dispose();
			}

			this.elements.Clear();
		}
	}

	/// <summary>The element that covers a whole control.</summary>
	public abstract class ControlUIElementBase : UIElement
	{
		private Control control;

		protected ControlUIElementBase(Control control, Control owner)
			: base(null)
		{
			this.control = control;
		}

		public override Control Control { get { return this.control; } }

		public void Draw(Graphics graphics, Rectangle invalidRect, bool doubleBuffer, AlphaBlendMode alphaBlendMode)
		{
			// The doubleBuffer and alphaBlendMode arguments are ignored here, and the tree paints
			// straight onto the given graphics, whereas the library's control element uses them to
			// choose off-screen buffering and alpha blending.
			this.DrawElement(graphics, invalidRect);
		}
	}

	public struct UIElementDrawParams
	{
		public AppearanceData AppearanceData;
		private Graphics graphics;
		private Rectangle invalidRect;

		public UIElementDrawParams(Graphics graphics, Rectangle invalidRect)
		{
			this.AppearanceData = new AppearanceData();
			this.graphics = graphics;
			this.invalidRect = invalidRect;
		}

		public Rectangle InvalidRect { get { return this.invalidRect; } }

		public void DrawBackColor(ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled)
		{
			Color color = enabled ? appearance.BackColor : SystemColors.Control;
			if (color.IsEmpty || color.A == 0)
				return;

			using (SolidBrush brush = new SolidBrush(color))
				this.graphics.FillRectangle(brush, Rectangle.Intersect(rect, invalidRect));
		}

		/// <summary>The stand-in's appearances hold no background images, so there is nothing to draw.</summary>
		public void DrawImageBackground(ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled)
		{
		}
	}

	public interface IUltraControlElement
	{
		ControlUIElementBase MainUIElement { get; }
	}
}
