/*
 * A combo box of alignment items that caches the selected one, refreshing the cache whenever its
 * text or selected index changes.
 */
#region Using Directives

using System.Windows.Forms;
using System.Collections.Generic;

using ZENLARIX.LandXml;
#endregion


namespace Viewer.Controls
{
	public class AlignmentsComboBox :
		ComboBox
	{
		
		#region Members
		private XmlAlignment _SelectedAlignment;
		#endregion


		#region Constructors
		#endregion


		#region Properties	
		
		public XmlAlignment SelectedAlignment
		{
			get { return _SelectedAlignment; }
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
		
		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			SelectAlignment();
			base.OnSelectedIndexChanged(e);
		}
		
		public void AddAlignments(IEnumerable<XmlAlignment> itr)
		{
			foreach(XmlAlignment item in itr)
			{
				// Items already in the list are skipped, so overlapping calls add each alignment
				// only once.
				if(!this.Items.Contains(item))
					this.Items.Add(item);
			}
		}
		
		private void SelectAlignment()
		{
			// Null when nothing is selected or the selection is not an alignment.
			_SelectedAlignment = (this.SelectedItem as XmlAlignment);
		}
		#endregion
	}
}
