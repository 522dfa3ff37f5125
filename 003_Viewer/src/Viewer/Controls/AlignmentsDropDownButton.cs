/*
 * A tool strip drop-down button that lists alignments as menu items, tracks the chosen one by
 * matching the button text to item text, and hides items according to a filter. Clicking an item
 * copies its text to the button, which checks that item, unchecks the others and caches the
 * alignment held in the item's Tag. Setting Filter reruns the visibility pass, and if the chosen
 * item becomes hidden, the first visible item is chosen instead.
 */
#region Using Directives

using System.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Forms.Design;

using ZENLARIX.LandXml;
#endregion


namespace Viewer.Controls
{
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip|ToolStripItemDesignerAvailability.StatusStrip)]
	public class AlignmentsDropDownButton :
			ToolStripDropDownButton
	{
		#region Members
		#endregion


		#region Constructors
		#endregion


		#region Properties

		public AlignmentFilter Filter
		{
			get { return _Show; }
			set 
			{ 
				_Show = value;
				// Visibility is recomputed on each set, even when the value is unchanged.
				this.Update();
			}
		}
		private AlignmentFilter _Show;

		public XmlAlignment SelectedAlignment
		{
			get { return _SelectedAlignment; }
		}
		private XmlAlignment _SelectedAlignment;



		protected override bool DefaultAutoToolTip
		{
			get
			{
				return false;
			}
		}

		protected override ToolStripItemDisplayStyle DefaultDisplayStyle
		{
			get
			{
				return ToolStripItemDisplayStyle.Text;
			}
		}

		#endregion


		#region Events
		#endregion


		#region Methods

		protected override void OnTextChanged(System.EventArgs e)
		{
			SelectAlignment();
			base.OnTextChanged(e);
		}

		protected override void OnDropDownItemClicked(ToolStripItemClickedEventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)e.ClickedItem;
			this.Text = item.Text;
			this.SelectAlignment();
			base.OnDropDownItemClicked(e);
		}

		public void AddAlignments(IEnumerable<XmlAlignment> itr)
		{
			ToolStripMenuItem item;
			foreach(XmlAlignment alignment in itr)
			{
				item = new ToolStripMenuItem(alignment.Name);
				item.Name = alignment.Name;				
				item.Tag = alignment;
				// Items are keyed by alignment name, so a second alignment with the same name is
				// not added.
				if(!this.DropDownItems.ContainsKey(item.Name))
					this.DropDownItems.Add(item);
			}
		}

		public void Clear()
		{
			this.DropDownItems.Clear();
		}

		void SelectAlignment()
		{
			_SelectedAlignment = null;
			// Every item is visited, so only items whose text equals the button text ordinally
			// stay checked; if several match, the last one sets the cached alignment.
			foreach(ToolStripMenuItem menuItem in this.DropDown.Items)
			{
				if(!string.Equals(this.Text, menuItem.Text, System.StringComparison.Ordinal))
				{
					menuItem.Checked = false;
				}
				else
				{
					menuItem.Checked = true;
					_SelectedAlignment = (menuItem.Tag as XmlAlignment);
				}
			}
		}

		void Update()
		{
			// Horizontal keeps items whose alignment has coordinate geometry, Vertical keeps those
			// with profiles, and any other value shows all items.
			if(_Show == AlignmentFilter.Horizontal)
			{
				foreach(ToolStripMenuItem menuItem in this.DropDownItems)
				{
					if(((XmlAlignment)menuItem.Tag).CoordGeomCollection.Count > 0)
					{
						menuItem.Available = true;
					}
					else
					{
						menuItem.Available = false;						
					}
				}
			}
			else if(_Show == AlignmentFilter.Vertical)
			{
				foreach(ToolStripMenuItem menuItem in this.DropDownItems)
				{
					if(((XmlAlignment)menuItem.Tag).ProfileCollection.Count > 0)
					{
						menuItem.Available = true;
					}
					else
					{
						menuItem.Available = false;						
					}
				}
			}
			else
			{
				foreach(ToolStripMenuItem menuItem in this.DropDownItems)
				{
					menuItem.Available = true;
				}			
			}

			// Example: the text is 'A1', its item is now hidden, and 'A2' is the first available
			// of 'A1', 'A2', 'A3', so the text becomes 'A2'; if none is available, the text stays
			// and the selection is refreshed anyway.
			if(this.DropDownItems.ContainsKey(this.Text) 
				&& !this.DropDownItems[this.Text].Available)
			{
				int i = 0;
				for(; i < this.DropDownItems.Count; i++)
				{
					if(this.DropDownItems[i].Available) break;
				}
				if(i < this.DropDownItems.Count)
					this.Text = this.DropDownItems[i].Text;

				this.SelectAlignment();
			}
		}
		
		#endregion
		
		
		
		#region Enums

		public enum AlignmentFilter : int
		{
			None = 0,
			Horizontal = 0x01,
			Vertical = 0x02,
		}
		#endregion
		
		
		
	}
}
