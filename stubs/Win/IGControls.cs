// Stand-in for the maker's Infragistics.Win.IGControls: the context menu, built on the Windows Forms ContextMenu.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	public enum MenuStyle
	{
		Office2003,
	}

	public class ContextMenuItem : MenuItem
	{
		public ContextMenuItem(string text, EventHandler onClick)
			: base(text, onClick)
		{
		}
	}

	public class ContextMenuItemsCollection
	{
		private ContextMenu contextMenu;

		internal ContextMenuItemsCollection(ContextMenu contextMenu)
		{
			this.contextMenu = contextMenu;
		}

		public void Add(ContextMenuItem item)
		{
			this.contextMenu.MenuItems.Add(item);
		}

		public void AddSeparator()
		{
			this.contextMenu.MenuItems.Add("-");
		}
	}

	/// <summary>Builds a context menu; the stand-in draws it as a plain Windows Forms menu whatever its style.</summary>
	public class ContextMenuManager : IDisposable
	{
		private ContextMenu contextMenu = new ContextMenu();
		private ContextMenuItemsCollection menuItems;

		public ContextMenuManager()
		{
			this.menuItems = new ContextMenuItemsCollection(this.contextMenu);
		}

		public event EventHandler Popup
		{
			add { this.contextMenu.Popup += value; }
			remove { this.contextMenu.Popup -= value; }
		}

		public event EventHandler Collapse
		{
			add { this.contextMenu.Collapse += value; }
			remove { this.contextMenu.Collapse -= value; }
		}

		public MenuStyle Style { get; set; }

		public ContextMenu ContextMenu { get { return this.contextMenu; } }

		public ContextMenuItemsCollection MenuItems { get { return this.menuItems; } }

		public void Dispose()
		{
			this.contextMenu.Dispose();
		}
	}
}
