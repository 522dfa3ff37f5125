/*
 * Provides the right-click context menu over the drawing panel, with items built per job type.
 * Start creates the menu and wires its handlers, and Stop tears them down; the controller counts
 * as started exactly while the menu exists. MouseUp picks the nearest geometry across visible
 * layers and shows the menu. Opening rebuilds the items for that geometry and highlights it,
 * ItemClicked applies the chosen change to the selected layer, and Closed restores the drawing
 * unless Properties was chosen. The selected geometry and its source layer are the shared state
 * carried from the click to every handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using D2F;
using ZENLARIX;
using ZENLARIX.LandXml;
using Viewer.DrawControl;
using Resources = D2F;


namespace Viewer.HorizontalAlignment
{
	public sealed class MouseRightClickController : IMouseController, IJobController
	{
		const string ItemLine = "-";
		/// <summary>
		/// Click handlers switch on ToolStripItem.Name, so each of these names must stay distinct
		/// within one menu.
		/// </summary>
		const string ItemAlignmentName = "_@ALG_NAME";
		const string ItemAlignmentProp = "_@ALG_PROP";
		const string ItemRoadCL = "_@RCL";
		const string ItemRoadExport = "_EX";
		const string ItemRoadCopy = "_CO";
		const string ItemRoadMove = "_MO";
		const string ItemRoadRemove = "_RE";
		const string ItemEditCrSec = "_@EC";
		const string ItemRailAlg = "_@RAlg";
		const string ItemChCenterLine = "_@ChCenterLn";
		const string ItemTrackCL = "_@TCL";
		const string ItemTrackRail1 = "_@TR1";
		const string ItemTrackRail2 = "_@TR2";

		/// <summary>
		/// Italic font for the info labels, made from the menu font on the first Start and disposed
		/// on Stop.
		/// </summary>
		private Font _FontItalic;
		private ContextMenuStrip _ContextMenu;
		private IJob _Job;
		private PanelControl _DrawControl;
		/// <summary>
		/// Geometry nearest to the last right-click and the layer it was found in. MouseUp sets
		/// them, the Opening and click handlers read them, and they are cleared when the menu
		/// closes or the properties dialog ends.
		/// </summary>
		private XmlGeometry _GeometrySelected;
		private ILayer _LayerGeometrySelected;

		/// <summary>
		/// True once Properties is chosen, so Closed neither restores nor clears the selection and
		/// leaves that to PropertiesButton_Click.
		/// </summary>
		private bool _IsHandled;

		public ContextMenuStrip ContextMenu
		{
			get { return _ContextMenu; }
		}
		private IJob JobHandler
		{
			get { return _Job; }
		}
		private PanelControl DrawCtrl
		{
			get { return _DrawControl; }
		}
		private XmlGeometry GeometrySelected
		{
			get { return _GeometrySelected; }
		}
		private ILayer LayerGeometrySelected
		{
			get { return _LayerGeometrySelected; }
		}

		public MouseRightClickController(PanelControl drawControl)
		{
			if (drawControl == null) {
				throw new ArgumentNullException();
			}
			_DrawControl = drawControl;
		}

		#region IJobController Members

		bool IJobController.IsStarted
		{
			// IsStarted is tied to the menu's existence, so a job of any type other than the four
			// handled in Start never counts as started.
			get { return (_ContextMenu != null); }
		}
		void IJobController.Start(IJob job)
		{
			if (job == null) {
				throw new ArgumentNullException();
			}
			// Stopping first releases the old menu's handlers and font before new ones are made.
			if ((this as IJobController).IsStarted) {
				(this as IJobController).Stop();
			}
			this._Job = job;

			// Only these four job types get a menu; for any other type MouseUp returns at once.
			switch (_Job.Type)
			{
				case JobType.RoadStrLn:
				case JobType.RoadCrSec:
				case JobType.Rail:
				case JobType.Tunnel:
					this._ContextMenu = new ContextMenuStrip();
					this._ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(ContextMenu_Opening);
					this._ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(ContextMenu_ItemClicked);
					this._ContextMenu.Closing += new ToolStripDropDownClosingEventHandler(ContextMenu_Closing);
					this._ContextMenu.Closed += new ToolStripDropDownClosedEventHandler(ContextMenu_Closed);
					if (_FontItalic == null) {
						_FontItalic = new Font(_ContextMenu.Font, FontStyle.Italic);
					}
					break;
			}
		}
		void IJobController.Stop()
		{
			// Handlers are detached before Dispose, and nulling the menu turns IsStarted back to
			// false.
			if (this.ContextMenu != null) {
				this._ContextMenu.Opening -= new System.ComponentModel.CancelEventHandler(ContextMenu_Opening);
				this._ContextMenu.ItemClicked -= new ToolStripItemClickedEventHandler(ContextMenu_ItemClicked);
				this._ContextMenu.Closing -= new ToolStripDropDownClosingEventHandler(ContextMenu_Closing);
				this._ContextMenu.Closed -= new ToolStripDropDownClosedEventHandler(ContextMenu_Closed);
				this._ContextMenu.Dispose();
				this._ContextMenu = null;
				if (_FontItalic != null) {
					_FontItalic.Dispose();
					_FontItalic = null;
				}
			}
		}

		#endregion

		#region IMouseController Members

		void IMouseController.MouseDown(PanelControl drawControl, MouseEventArgs e)
		{
		}
		void IMouseController.MouseUp(PanelControl drawControl, MouseEventArgs e)
		{
			if (!(this as IJobController).IsStarted) {
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			double x = drawControl.Canvas.AxisX.Screen2World(e.X);
			double y = drawControl.Canvas.AxisY.Screen2World(e.Y);
			// Keeps the smallest distance over all visible layers. A layer replaces the choice
			// only when it returns a geometry strictly closer than the best so far.
			// _GeometrySelected changes only when some layer qualifies.
			double min = double.MaxValue;
			XmlGeometry nearest = null;
			double distance;
			foreach (ILayer layer in JobHandler.LayerCollection)
			{
				if (layer.IsVisible) {
					distance = double.MaxValue;
					switch (_Job.Type)
					{
						case JobType.RoadStrLn:
						case JobType.Rail:
						case JobType.Tunnel:
							nearest = layer.GeometryCollection.FindNearest<XmlAlignment>(out distance, x, y);
							break;
						case JobType.RoadCrSec:
							// For cross-section jobs, a layer holding exactly one geometry is
							// searched for an XmlAlignment and any other layer for an XmlLine. A
							// section line can therefore be found only in layers with two or more
							// geometries.
							if (layer.GeometryCollection.Count == 1) {
								nearest = layer.GeometryCollection.FindNearest<XmlAlignment>(out distance, x, y);
							} else {
								nearest = layer.GeometryCollection.FindNearest<XmlLine>(out distance, x, y);
							}
							break;
					}

					if (nearest != null && min > distance) {
						min = distance;
						_GeometrySelected = nearest;
						_LayerGeometrySelected = layer;
					}
				}
			}

			// Show context menu
			if (ContextMenu != null) {
				// Showing the menu raises Opening, which builds the items for the geometry chosen
				// above.
				ContextMenu.Show(drawControl, e.X, e.Y);
			}
			Cursor.Current = Cursors.Default;
		}

		#endregion

		/// <summary>
		/// Draws GeometrySelected straight onto the panel with LGOColor set to -2, then puts the
		/// stored color back. The model keeps its own color and only the screen shows the change.
		/// </summary>
		private void ResaltGeometry(XmlGeometry geometry)
		{
			using (System.Drawing.Graphics gph = DrawCtrl.CreateGraphics()) {
				int color = GeometrySelected.LGOColor;
				GeometrySelected.LGOColor = -2;
				GeometrySelected.Draw(gph, DrawCtrl.GraphicalSetting.XmlDrawProperties);
				GeometrySelected.LGOColor = color;
			}
		}
		/// <summary>
		/// Redraws the geometry with its own color over the highlight.
		/// </summary>
		private void RestoreGeometry(XmlGeometry geometry)
		{
			using (System.Drawing.Graphics gph = DrawCtrl.CreateGraphics()) {
				geometry.Draw(gph, DrawCtrl.GraphicalSetting.XmlDrawProperties);
			}
		}

		private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Each opening starts from an empty menu with _IsHandled false. The per-type builders
			// may set Cancel to keep the menu from showing.
			this._IsHandled = false;
			this.ContextMenu.Items.Clear();
			e.Cancel = false;
			switch (_Job.Type)
			{
				case JobType.Rail:
					OpeningRail(e);
					break;
				case JobType.RoadStrLn:
					OpeningRoadStringLines(e);
					break;
				case JobType.RoadCrSec:
					OpeningRoadCrossSection(e);
					break;
				case JobType.Tunnel:
					e.Cancel = false;
					break;
			}

			// Highlighting and the alignment header happen only when the menu will show. The name
			// label and a separator go at the top, ahead of the builder's items. Properties goes
			// last, after a separator unless the list already ends with one.
			if (!e.Cancel) {
				if (_GeometrySelected != null) {
					ResaltGeometry(_GeometrySelected);
					if (_GeometrySelected is XmlAlignment) {
						string msg = string.Format("{0}: {1}", Resources.Common.Alignment, _GeometrySelected.Name);
						ToolStripLabel itemAlNameLabel = new ToolStripLabel(msg);
						itemAlNameLabel.Name = ItemAlignmentName;
						itemAlNameLabel.Font = _FontItalic;

						ContextMenu.Items.Insert(0, itemAlNameLabel);
						ContextMenu.Items.Insert(1, new ToolStripSeparator());

						// The menu widens to fit the label text plus 10 pixels, but it never
						// shrinks.
						int newWidth = (int)(ContextMenu.CreateGraphics().MeasureString(msg, this.ContextMenu.Font).Width) + 10;
						if (newWidth > ContextMenu.Width) {
							ContextMenu.Width = newWidth;
						}

						ToolStripMenuItem itemProperties = new ToolStripMenuItem(Resources.Viewer.MoProperties, null, PropertiesButton_Click, ItemAlignmentProp);
						// The label and separator were just inserted, so the list has at least two
						// items here.
						if (!(ContextMenu.Items[ContextMenu.Items.Count - 1] is ToolStripSeparator)) {
							this.ContextMenu.Items.Add(new ToolStripSeparator());
						}
						this.ContextMenu.Items.Add(itemProperties);
					}
				}
			}
		}
		private void ContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Flags the Properties choice so the Closed handler keeps the selection for the
			// dialog. Other names fall through to the per-type handlers.
			if (e.ClickedItem.Name == ItemAlignmentProp) {
				_IsHandled = true;
			}
			switch (_Job.Type)
			{
				case JobType.Rail:
					ItemClickedRail(e);
					break;
				case JobType.RoadStrLn:
					ItemClickedRoadStringLines(e);
					break;
				case JobType.RoadCrSec:
					ItemClickedRoadCrossSection(e);
					break;
			}
		}
		private void ContextMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
		}
		private void ContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// Unless Properties was chosen, closing removes the highlight and drops the selection.
			if (!_IsHandled) {
				if (_GeometrySelected != null) {
					RestoreGeometry(_GeometrySelected);
					_GeometrySelected = null;
				}
			}
		}

		/// <summary>
		/// Opens the properties dialog modally for the selected alignment. Afterwards it repaints
		/// the panel and clears the selection and flag itself, because Closed skipped that step.
		/// </summary>
		private void PropertiesButton_Click(object sender, EventArgs e)
		{
			XmlAlignment alignment = (_GeometrySelected as XmlAlignment);
			if (alignment == null) {
				return;
			}
			using (Form frm = new XmlAligmentPropertiesForm(alignment, JobHandler))
			{
				frm.ShowDialog(GetMainForm());
				this.DrawCtrl.Invalidate();
				_GeometrySelected = null;
				_IsHandled = false;
			}
		}

		/// <summary>
		/// Walks up exactly three parents: content panel, ToolStripContainer, then MainForm. It
		/// returns null when the draw control is nested any other way.
		/// </summary>
		private MainForm GetMainForm()
		{
			MainForm mainForm = null;
			ToolStripContainer container = null;
			ToolStripContentPanel panel = _DrawControl.Parent as ToolStripContentPanel;
			if (panel != null) {
				container = panel.Parent as ToolStripContainer;
				if (container != null) {
					mainForm = container.Parent as MainForm;
				}
			}
			return mainForm;
		}

		#region Road Alignment and LevelLines
		/// <summary>
		/// Builds the road string-line items for a selected alignment. These are a centreline item,
		/// checked when the alignment already is the layer's centreline, and an export toggle
		/// checked by IsEnable. Copy and Move are added when the selected layer lacks the
		/// alignment, and Remove when it holds it and it is enabled. With no alignment or no
		/// selected road layer the menu is cancelled, the latter with a warning.
		/// </summary>
		private void OpeningRoadStringLines(System.ComponentModel.CancelEventArgs e)
		{
			XmlAlignment alignment = _GeometrySelected as XmlAlignment;
			if (alignment != null) {

				// buscamos los niveles de carretera
				RoadLayer layer = (JobHandler.LayerCollection.Selected as RoadLayer);
				if (layer == null) {
					e.Cancel = true;
					MessageBox.Show(_DrawControl, Resources.Viewer.MsgSelectLayer, Resources.Common.ErrAttention, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// Elegir como eje principal
				ToolStripMenuItem itemCenterline = CreateAlignmentItem(ItemRoadCL, layer.Centerline, Resources.Viewer.MoRoadCl, alignment);
				itemCenterline.ToolTipText = Resources.Viewer.TtMoRoadClFormat(alignment.Name, layer.Name);
				// exportar
				ToolStripMenuItem itemExport = new ToolStripMenuItem(Resources.Viewer.MoExportAlg);
				itemExport.ToolTipText = Resources.Viewer.TtMoAlignmentExport;
				itemExport.Name = ItemRoadExport;
				itemExport.Checked = alignment.IsEnable;

				this.ContextMenu.Items.AddRange(new ToolStripItem[] { itemCenterline, itemExport });
				// Si la capa actual no contiene el alineamiento actual
				// añadimos los comandos para mover o copiar el geometria.
				if (!layer.GeometryCollection.Contains(alignment)) {
					// Copiar
					ToolStripMenuItem itemCopy = new ToolStripMenuItem(Resources.Viewer.MoLayerCopy);
					itemCopy.ToolTipText = Resources.Viewer.TtMoLayerCopyFormat(alignment.Name, LayerGeometrySelected.Name, layer.Name);
					itemCopy.Name = ItemRoadCopy;
					// Mover
					ToolStripMenuItem itemMove = new ToolStripMenuItem(Resources.Viewer.MoLayerMove);
					itemMove.ToolTipText = Resources.Viewer.TtMoLayerMoveFormat(alignment.Name, LayerGeometrySelected.Name, layer.Name);
					itemMove.Name = ItemRoadMove;
	
					this.ContextMenu.Items.Add(itemCopy);
					this.ContextMenu.Items.Add(itemMove);
				}
				else {
					// Repetimos geometria. Posibilidad de aÃ±adir "Remove" para eliminar geometria
					if (alignment.IsEnable) {
						ToolStripMenuItem itemRemove = new ToolStripMenuItem(Resources.Viewer.MoAlignmentRemove);
						itemRemove.ToolTipText = Resources.Viewer.TtMoAlignmentRemoveFormat(alignment.Name, layer.Name);
						itemRemove.Name = ItemRoadRemove;

						this.ContextMenu.Items.Add(itemRemove);
					}
				}
			} else {
				e.Cancel = true;
			}
		}
		private void ItemClickedRoadStringLines(ToolStripItemClickedEventArgs e)
		{
			// Labels and separators are not menu items, so they are ignored here.
			ToolStripMenuItem item = (e.ClickedItem as ToolStripMenuItem);
			if (item == null) {
				return;
			}

			RoadLayer layer = (JobHandler.LayerCollection.Selected as RoadLayer);
			XmlAlignment alignment = (_GeometrySelected as XmlAlignment);
			switch (item.Name)
			{
				// Setting the centreline first adds the alignment to the selected layer if it is
				// not already there.
				case ItemRoadCL:
					if (layer.GeometryCollection.Contains(alignment)) {
						layer.Centerline = alignment;
					} else {
						layer.GeometryCollection.Add(alignment);
						layer.Centerline = alignment;
					}
					break;
				case ItemRoadExport:
					// Checked still shows the state before the click, so assigning its negation
					// flips IsEnable. The alignment also stops being this layer's centreline.
					alignment.IsEnable = !item.Checked;
					if (layer.Centerline == alignment) {
						layer.Centerline = null;
					}
					break;
				case ItemRoadCopy:
					if (!layer.GeometryCollection.Contains(alignment)) {
						layer.GeometryCollection.Add(alignment);
					}
					break;
				// Move adds the alignment to the selected layer and removes it from the layer it
				// was clicked in. A road source layer loses it as centreline, while a source of
				// any other kind re-enables it.
				case ItemRoadMove:
					if (!layer.GeometryCollection.Contains(alignment)) {
						layer.GeometryCollection.Add(alignment);
					}
					LayerGeometrySelected.GeometryCollection.Remove(alignment);
					if (LayerGeometrySelected is RoadLayer) {
						if (((RoadLayer)LayerGeometrySelected).Centerline == alignment) {
							((RoadLayer)LayerGeometrySelected).Centerline = null;
						}
					} else {
						alignment.IsEnable = true;
					}
					break;
				case ItemRoadRemove:
					// The alignment leaves this layer only when layers holding that name number
					// more than one. Otherwise it stays and is disabled, so the last copy is kept.
					if (JobHandler.LayerCollection.FindLayersWith<XmlAlignment>(alignment.Name).Count > 1) {
						layer.GeometryCollection.Remove(alignment);
					} else {
						alignment.IsEnable = false;
					}
					if (layer.Centerline == alignment) {
						layer.Centerline = null;
					}
					break;
			}
			// Repaints so the panel shows the changed layer contents.
			this.DrawCtrl.Invalidate();
		}
		#endregion

		#region CrossSections
		/// <summary>
		/// For a section line, the single Edit item carries the line's start station in its text,
		/// as label, space, colon, space, station.
		/// </summary>
		private void OpeningRoadCrossSection(System.ComponentModel.CancelEventArgs e)
		{
			XmlLine lineZA = (_GeometrySelected as XmlLine);
			if (lineZA != null) {
				ToolStripMenuItem itemEdit = new ToolStripMenuItem(string.Format("{0} : {1}", Resources.Viewer.MoEditCrSec, lineZA.StaStart));
				itemEdit.Name = ItemEditCrSec;
				ContextMenu.Items.Add(itemEdit);
			}
		}
		private void ItemClickedRoadCrossSection(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Name == ItemEditCrSec) {
				// Inicializa el editor de secciones
				string tmp = (e.ClickedItem.Text.Remove(0, Resources.Viewer.MoEditCrSec.Length + 2));
				MainForm mainForm = GetMainForm();
				double stationSelected;
				if (mainForm != null && double.TryParse(tmp, out stationSelected)) {
					mainForm.RunConnectionEditor(stationSelected);
				}
			}
		}
		#endregion

		#region Rail
		/// <summary>
		/// Builds the rail items: an italic info label, then four role items (chainage centreline,
		/// track centreline, rail 1, rail 2). Each role item is checked when the selected alignment
		/// already fills that role. No alignment, or no selected rail layer, cancels the menu.
		/// </summary>
		private void OpeningRail(System.ComponentModel.CancelEventArgs e)
		{
			XmlAlignment alignment = (_GeometrySelected as XmlAlignment);
			if (alignment != null) {

				// elemento de via actual
				RailLayer railCurLayer = (JobHandler.LayerCollection.Selected as RailLayer);
				if (railCurLayer == null) {
					e.Cancel = true;
					MessageBox.Show(_DrawControl, Resources.Viewer.MsgSelectLayer, Resources.Common.ErrAttention, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				string msg = string.Format(Resources.Viewer.MoRailInfo, alignment.Name, railCurLayer.Name);
				SizeF textSize = ContextMenu.CreateGraphics().MeasureString(msg, this.ContextMenu.Font);

				ToolStripLabel itemRailInfo = new ToolStripLabel(msg);
				itemRailInfo.Name = ItemRailAlg;
				itemRailInfo.Font = _FontItalic;

				ToolStripMenuItem itemChCenterLine = CreateAlignmentItem(ItemChCenterLine, railCurLayer.ChainageCenterline, Resources.Viewer.MoRailChCl, alignment);
				ToolStripMenuItem itemCenterline = CreateAlignmentItem(ItemTrackCL, railCurLayer.Centerline, Resources.Viewer.MoRailCl, alignment);
				ToolStripMenuItem itemRail1 = CreateAlignmentItem(ItemTrackRail1, railCurLayer.Rail1, Resources.Viewer.MoRail1, alignment);
				ToolStripMenuItem itemRail2 = CreateAlignmentItem(ItemTrackRail2, railCurLayer.Rail2, Resources.Viewer.MoRail2, alignment);

				// A centreline role held by this alignment disables both rails and the other
				// centreline item. A rail role disables both centrelines and the other rail. If
				// the alignment is Rail1, only the Rail1 item stays enabled so it can be
				// unchecked.
				if (itemChCenterLine.Checked || itemCenterline.Checked) {
					itemRail1.Enabled = false;
					itemRail2.Enabled = false;
					if (itemChCenterLine.Checked) {
						itemCenterline.Enabled = false;
					} else {
						itemChCenterLine.Enabled = false;
					}
				}
				if (itemRail1.Checked || itemRail2.Checked) {
					itemChCenterLine.Enabled = false;
					itemCenterline.Enabled = false;
					if (itemRail1.Checked) {
						itemRail2.Enabled = false;
					} else {
						itemRail1.Enabled = false;
					}
				}

				this.ContextMenu.Items.AddRange(new ToolStripItem[] { itemRailInfo, new ToolStripSeparator(), itemChCenterLine, itemCenterline, itemRail1, itemRail2 });
			} else {
				e.Cancel = true;
			}
		}
		/// <summary>
		/// The text adds the current holder's name when the role is filled. The item is checked
		/// only when that holder is the alignment itself.
		/// </summary>
		private static ToolStripMenuItem CreateAlignmentItem(string itemName, XmlAlignment railElement, string itemText, XmlAlignment alignment)
		{
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.Name = itemName;
			if (railElement == null) {
				item.Text = itemText;
			} else {
				item.Text = string.Format("{0}: {1}", itemText, railElement.Name);
				if (railElement == alignment) {
					item.Checked = true;
				}
			}
			return item;
		}
		/// <summary>
		/// A checked item means the alignment fills that role, so the click releases it: target
		/// stays null and the role is cleared below. An unchecked item assigns the role. A disabled
		/// alignment is first removed from every layer holding its name, then added to the selected
		/// layer.
		/// </summary>
		private void ItemClickedRail(ToolStripItemClickedEventArgs e)
		{
			ToolStripMenuItem item = (e.ClickedItem as ToolStripMenuItem);
			if (item == null || item.Name == ItemAlignmentProp) {
				return;
			}

			RailLayer layer = (JobHandler.LayerCollection.Selected as RailLayer);
			XmlAlignment selectedAlignment = (_GeometrySelected as XmlAlignment);
			XmlAlignment target = null;

			if (item.Checked) {
				// Leaves the layer only when another layer holds the same name; otherwise it stays
				// but is disabled.
				if (JobHandler.LayerCollection.FindLayersWith<XmlAlignment>(selectedAlignment.Name).Count > 1) {
					layer.GeometryCollection.Remove(selectedAlignment);
				} else {
					selectedAlignment.IsEnable = false;
				}
				// se deselecciona en cualquier caso
			} else {
				if (!selectedAlignment.IsEnable) {
					IList<ILayer> layers = JobHandler.LayerCollection.FindLayersWith<XmlAlignment>(selectedAlignment.Name);
					foreach (ILayer lay in layers) {
						lay.GeometryCollection.Remove(selectedAlignment);
					}
				}
				target = selectedAlignment;
				if (!layer.GeometryCollection.Contains(selectedAlignment)) {
					layer.GeometryCollection.Add(selectedAlignment);
				}
			}

			// A role changes only when its holder differs from target. The previous holder goes
			// through UnsetAlignment before it is replaced.
			switch (item.Name)
			{
				case ItemChCenterLine:
					if (layer.ChainageCenterline != target) {
						UnsetAlignment(layer.ChainageCenterline, layer);
						layer.ChainageCenterline = target;
					}
					break;
				case ItemTrackCL:
					if (layer.Centerline != target) {
						UnsetAlignment(layer.Centerline, layer);
						layer.Centerline = target;
					}
					break;
				case ItemTrackRail1:
					if (layer.Rail1 != target) {
						UnsetAlignment(layer.Rail1, layer);
						layer.Rail1 = target;
					}
					break;
				case ItemTrackRail2:
					if (layer.Rail2 != target) {
						UnsetAlignment(layer.Rail2, layer);
						layer.Rail2 = target;
					}
					break;
			}
			this.DrawCtrl.Invalidate();
		}

		/// <summary>
		/// Disables a replaced alignment when no layer holds its name, or when the only layer
		/// holding it is this rail layer. When two or more layers hold it, it stays enabled.
		/// </summary>
		private void UnsetAlignment(XmlAlignment target, RailLayer layer)
		{
			if (target == null) {
				return;
			}
			IList<ILayer> layers = JobHandler.LayerCollection.FindLayersWith<XmlAlignment>(target.Name);
			if (layers.Count == 1) {
				RailLayer lay = (layers[0] as RailLayer);
				if (lay != null) {
					if (lay == layer) {
						target.IsEnable = false;
					}
				}
			}
			else if (layers.Count < 1)
			{
				target.IsEnable = false;
			}
		}
		#endregion
	}
}
