// Stand-in for the maker's Infragistics.Win assembly: appearances and the values they resolve.
using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
	[Flags]
	public enum AppearancePropFlags
	{
		BackColor = 0x1,
		BackGradientAlignment = 0x2,
		ImageBackgroundOrigin = 0x4,
		Image = 0x8,
		ImageHAlign = 0x10,
		BorderColorInner = 0x20,
		BorderColorInner2 = 0x40,
		BorderColorOuter = 0x80,
		BorderColorOuter2 = 0x100,
	}

	public enum GradientAlignment
	{
		Default,
		Element,
	}

	public enum ImageBackgroundOrigin
	{
		Default,
		Element,
		Container,
	}

	public enum HAlign
	{
		Default,
		Left,
	}

	public enum DefaultableBoolean
	{
		Default,
		True,
		False,
	}

	public enum UIElementBorderStyle
	{
		Default,
		None,
		Solid,
	}

	public enum AlphaBlendMode
	{
		Disabled,
	}

	/// <summary>The resolved values of an appearance.</summary>
	public struct AppearanceData
	{
		public Color BackColor { get; set; }

		public GradientAlignment BackGradientAlignment { get; set; }

		public ImageBackgroundOrigin ImageBackgroundOrigin { get; set; }

		public Image Image { get; set; }

		public HAlign ImageHAlign { get; set; }
	}

	/// <summary>The formatting values that have been set; each change is reported with its flag as the id.</summary>
	[Serializable]
	public class AppearanceBase : SubObjectBase
	{
		private Color backColor = Color.Empty;
		private Image image;
		private HAlign imageHAlign;

		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; this.NotifyPropChange(AppearancePropFlags.BackColor); }
		}

		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.NotifyPropChange(AppearancePropFlags.Image); }
		}

		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set { this.imageHAlign = value; this.NotifyPropChange(AppearancePropFlags.ImageHAlign); }
		}

		internal bool ShouldSerialize()
		{
			return !this.backColor.IsEmpty || this.image != null || this.imageHAlign != HAlign.Default;
		}

		internal void Reset()
		{
			this.backColor = Color.Empty;
			this.image = null;
			this.imageHAlign = HAlign.Default;
		}

		/// <summary>Copies the requested values that this appearance has set, and takes their flags out of the request.</summary>
		public void MergeData(ref AppearanceData data, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !this.backColor.IsEmpty)
			{
				data.BackColor = this.backColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.Image) != 0 && this.image != null)
			{
				data.Image = this.image;
				requestedProps &= ~AppearancePropFlags.Image;
			}

			if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 && this.imageHAlign != HAlign.Default)
			{
				data.ImageHAlign = this.imageHAlign;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}
		}
	}

	/// <summary>Holds an appearance, made when first asked for; its listeners hear the appearance's own changes.</summary>
	public class AppearanceHolder
	{
		private AppearanceBase appearance;
		private SubObjectPropChangeEventHandler subObjectPropChanged;

		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		public bool HasAppearance { get { return this.appearance != null; } }

		public AppearanceBase RootAppearance { get { return this.appearance; } }

		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.Appearance = new AppearanceBase();

				return this.appearance;
			}
			set
			{
				if (this.appearance != null)
					this.appearance.SubObjectPropChanged -= this.OnAppearanceChanged;

				this.appearance = value;

				if (this.appearance != null)
					this.appearance.SubObjectPropChanged += this.OnAppearanceChanged;
			}
		}

		public bool ShouldSerialize()
		{
			return this.HasAppearance && this.appearance.ShouldSerialize();
		}

		public void Reset()
		{
			if (this.HasAppearance)
				this.appearance.Reset();
		}

		private void OnAppearanceChanged(PropChangeInfo propChange)
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;
			if (handler != null)
				handler(propChange);
		}
	}
}
