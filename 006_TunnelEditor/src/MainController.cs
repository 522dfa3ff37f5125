/*
 * Coordinates the main window with the tunnel model. It handles new, open, import, save and
 * export, and it opens each overview or detail view as a tab of the main form's tab control.
 * ActivateForm first looks for an open tab by form type and tab text, so views are not duplicated.
 * AddForm wires canvas forms to the zoom toolbar and to the mouse-coordinate display. Status and
 * CanvasCoords raise events for the status bar on every assignment. After FrozenLinearUnit
 * succeeds, New keeps the design's linear unit across a reset, Open converts loaded data into it,
 * and imports no longer change the display unit. Model and MainForm must both be assigned before
 * any other member is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MdiTabControl;
using ZENLARIX;
using ZENLARIX.Forms;
using ZENLARIX.IO;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using D2F;
using TunnelEditor.GUI;
using LinearUnit = ZENLARIX.Units.LinearUnit;

namespace TunnelEditor
{
	/// <summary>
	/// Dialogsteuerung von TunnelEditor
	/// </summary>
	public class MainController
	{
		/// <summary>
		/// Set only by a successful FrozenLinearUnit call; nothing here clears it again.
		/// </summary>
		private bool _isLinearUnitFrozen = false;
		
		public event EventHandler StatusChanged;
		protected virtual void OnStatusChanged()
		{
			if(StatusChanged != null)
				StatusChanged(this,new EventArgs());
		}
		public event EventHandler CanvasCoordsChanged;
		protected virtual void OnCanvasCoordsChanged()
		{
			if(CanvasCoordsChanged != null)
				CanvasCoordsChanged(this, new EventArgs());
		}
		
		/// <summary>Anzeige in der Statusbar. </summary>
		public string Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
				// Raised even when the new text equals the old one.
				OnStatusChanged();
			}
		}
		private string _status = string.Empty;
		/// <summary>Speicher die Weltkoordinaten des Mauscursors für die Anzeige in der
		/// Statusbar</summary>
		public string CanvasCoords
		{
			get
			{
				return _canvasCoordinates;
			}
			set
			{
				_canvasCoordinates = value;
				OnCanvasCoordsChanged();
			}
		}
		private string _canvasCoordinates;
		
		/// <summary>Zugriff auf die MainForm</summary>
		public MainForm MainForm
		{
			get { return _form; }
			set { SetNewForm(value); }
		}
		private MainForm _form;

		/// <summary>Repräsentatiert das gesamte Design</summary>
		public TunnelModel Model
		{
			get { return _model; }
			set { SetNewModel(value); }
		}
		private TunnelModel _model;

		public MainController()
		{
		}

		#region set, unset
		/// <summary>
		/// Verbindet neue Daten mit dem GUI.
		/// </summary>
		/// <param name="newModel">Neues Datenmodell</param>
		private void SetNewModel(TunnelModel newModel)
		{
			// Reads MainForm and Model when the event fires, not when it is subscribed. Whenever
			// the model's units change, the form reloads its unit display and every open tab is
			// redrawn.
			newModel.UnitModified += delegate(object s, EventArgs e)
			{
				MainForm.SetUnits(Model);
				//alle Fenster neu zeichnen
				for(int tabEntryNo = MainForm.TabControl.TabPages.Count -1; tabEntryNo >=0; tabEntryNo--)
					MainForm.TabControl.TabPages[tabEntryNo].Form.Refresh();
			};
			_model = newModel;
		}
		private void SetNewForm(MainForm form)
		{
			if((MainForm) != null)
			{
				form.ZoomToolStripControl.ActionChanged -= delegate(object sender, ActionChangedEventArgs e)
				{
				};
			}
			// Copies each newly chosen toolbar action into MouseAction.
			form.ZoomToolStripControl.ActionChanged += delegate(object sender, ActionChangedEventArgs e)
			{
				MainForm.ZoomToolStripControl.MouseAction = e.New;
			};
			_form = form;
		}
		#endregion

		public void New()
		{
			// Counts down so that pages leaving the collection during the loop do not shift pages
			// not yet visited.
			for(int tabEntryNo = MainForm.TabControl.TabPages.Count -1; tabEntryNo >= 0; tabEntryNo--)
				MainForm.TabControl.TabPages[tabEntryNo].Form.Close();
			
			if(_isLinearUnitFrozen)
			{
				// Reset would otherwise also reset the frozen unit, so the unit is saved first and
				// put back afterwards.
				LinearUnit unit = Model.DesignModel.LinearUnit;
				Model.Reset();
				Model.DesignModel.LinearUnit = unit;
			}
			else
				Model.Reset();
			Status = string.Empty;
		}

		public void Open(string fileName)
		{
			// New closes every tab and resets the model before loading.
			New();
			if(_isLinearUnitFrozen){
				// Both the design's unit and the model's display unit are remembered. The loaded
				// data is scaled from the file's unit into the frozen one, then both units are
				// restored, so the frozen project never changes units through Open.
				LinearUnit oldUnit = (Model.DesignModel.LinearUnit);
				TunnelModel.LinearUnits unit = (Model.LinearUnit);
				Model.Load(fileName);
				double factor = (Units.GetFactor(Model.DesignModel.LinearUnit, oldUnit));
				DesignModel.Convert(Model.DesignModel, factor);
				Model.DesignModel.LinearUnit = oldUnit;
				Model.LinearUnit = unit;
			}
			else
				Model.Load(fileName);
			
			// Opened again after New closed it, and bound to the freshly loaded collection.
			ShowProfilesOverview();
			Status = fileName;
		}

		public void ImportProfiles(string fromFileName)
		{
			DesignModel newModel = null;
			string ext = Path.GetExtension(fromFileName);
			// Only the end of the extension is compared, without regard to case, so ".XML" and
			// ".xml" both select LandXML.
			if(ext.EndsWith("xml", StringComparison.OrdinalIgnoreCase))
				newModel = DesignModel.ImportFromLandXml(fromFileName);
			else if(ext.EndsWith("txt", StringComparison.OrdinalIgnoreCase))
			{
				newModel = new DesignModel();
				TheoreticalProfile profile = DesignModel.ImportFromAscii(new StreamReader(fromFileName));
				// A text file gives at most one profile. It is added only if it has segments,
				// under a name built from the file name and shortened by GetShortName with a limit
				// of 16.
				if(profile.SegmentCollection.Count > 0)
				{
					profile.Name = AlrinorDbx.GetShortName(
						Path.GetFileNameWithoutExtension(fromFileName), 16);
					newModel.TheoreticalProfilesCollection.Add(profile);
				}
			}

			// Data in an unknown unit is not merged until the user picks a unit. Cancelling drops
			// the whole import and leaves the current design as it was.
			if(!newModel.IsEmpty && newModel.LinearUnit == LinearUnit.Unknown)
			{
				SelectUnitForm form = new SelectUnitForm();
				form.Description = string.Format(Tunnel.MsgLandxmlWithoutUnit,
					Path.GetFileName(fromFileName));
				if(form.ShowDialog() == DialogResult.OK)
				{
					newModel.LinearUnit = form.Unit;
				}
				else
				{
					return; // User pressed cancel
				}
			}
			MergeModelsUfterImport(newModel);
		}

		public void ImportProfilesInroads(string fromFileName)
		{
			// Every profile from the file is added as read, and no unit is asked for.
			DesignModel newModel = new DesignModel();
			List<TheoreticalProfile> profiles =
				DesignModel.ImportFromAsciiInroad(new StreamReader(fromFileName));
			foreach(TheoreticalProfile profile in profiles)
				newModel.TheoreticalProfilesCollection.Add(profile);
			MergeModelsUfterImport(newModel);
		}

		private void MergeModelsUfterImport(DesignModel model)
		{
			// Only the first import into an empty, unfrozen design sets the display unit from the
			// data. Millimetre, centimetre and metre all map to Meter, and other unit values leave
			// the display unit unchanged.
			if(Model.DesignModel.IsEmpty && !_isLinearUnitFrozen)
			{
				Model.DesignModel.AddModel(model);
				//set model linearUnit wie its data
				switch (model.LinearUnit)
				{
					case LinearUnit.Millimeter:
					case LinearUnit.Centimeter:
					case LinearUnit.Meter:
						Model.LinearUnit = TunnelModel.LinearUnits.Meter;
						break;
					case LinearUnit.Foot:
						Model.LinearUnit = TunnelModel.LinearUnits.Foot;
						break;
					case LinearUnit.USSurveyFoot:
						Model.LinearUnit = TunnelModel.LinearUnits.USFoot;
						break;
				}
			}
			else
			{
				Model.DesignModel.AddModel(model);
			}
			// The counts come from the imported model alone, not from the merged design.
			StringBuilder message = new StringBuilder();
			message.AppendLine(string.Format("{0}: {1}",
			                                 Tunnel.MsgLayerImported,
			                                 model.LayerCollection.Count));
			message.AppendLine(string.Format("{0}: {1}",
			                                 Tunnel.MsgProfilesImported,
			                                 model.TheoreticalProfilesCollection.Count));
			message.AppendLine(string.Format("{0}: {1}",
			                                 Tunnel.MsgRotationTablesImported,
			                                 model.RotationTableCollection.Count));
			MessageBox.Show(
				MainForm,
				message.ToString(),
				Tunnel.AppName,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
			ShowProfilesOverview();
			for(int tabEntryNo = MainForm.TabControl.TabPages.Count -1; tabEntryNo >= 0; tabEntryNo--)
				MainForm.TabControl.TabPages[tabEntryNo].Form.Refresh();
		}

		/// <summary>Ergebnis in Datei speichern</summary>
		public void Save()
		{
			// Without a file name nothing is written and Status stays unchanged.
			if(!string.IsNullOrEmpty(Model.FileName))
			{
				_model.Save(Model.FileName);
				Status = Model.FileName;
			}
		}
		public void ExportToLandXml(string fileName)
		{
			if(!string.IsNullOrEmpty(fileName))
			{
				Model.DesignModel.ExportToLandXml(fileName);
			}
		}
		public void ExportToPPS_RH(string folder)
		{
			if(!string.IsNullOrEmpty(folder))
			{
				Model.ExportToPPS_RH3(folder);
			}
		}

		public void Exit()
		{
			MainForm.Close();
		}

		/// <summary>Zeigt in der ProfilesOverviewForm alle Profile.</summary>
		public void ShowProfilesOverview()
		{
			// Schaut, ob das Fenster bereits geöffnet ist
			if(ActivateForm(Tunnel.ProfilesOverview, typeof(TheoreticalProfilesForm)))
				// Fenster erneuern, ohne die Benutzer gemachten Settings (Farben...) zu vergessen
			{
				// After ActivateForm the found tab is the selected one. Only its canvas is
				// redrawn, which keeps the user's settings in that form.
				TheoreticalProfilesForm profilesForm = MainForm.TabControl.SelectedForm as TheoreticalProfilesForm;
				if(profilesForm != null)
					profilesForm.CanvasControl.Refresh();
			}
			else
			{
				TheoreticalProfilesForm profilesForm = new TheoreticalProfilesForm(this);
				profilesForm.Text = Tunnel.ProfilesOverview;
				AddForm(profilesForm);
				// Bound to the live collection, so later imports appear in this view.
				profilesForm.BindingSource.DataSource = Model.DesignModel.TheoreticalProfilesCollection;
				profilesForm.CanvasControl.ZoomAll();
			}
		}

		public void ShowProfile(string profileName)
		{
			// Detail tabs are found by the profile name as tab text.
			if(ActivateForm(profileName, typeof(TheoreticalProfileForm)))
				return;

			TheoreticalProfileForm profileForm = new TheoreticalProfileForm(this);
			profileForm.Text = profileName;
			TheoreticalProfile theoreticalProfile = Model.DesignModel.FindTheoreticalProfile(profileName);
			// A profile with an empty name is not shown. The form is created but never added as a
			// tab.
			if(!string.IsNullOrEmpty(theoreticalProfile.Name))
			{
				profileForm.BindingSource.DataSource = theoreticalProfile;
				AddForm(profileForm);
				profileForm.CanvasControl.ZoomAll();
			}
		}

		public void ShowLayersOverview()
		{
			if(ActivateForm(Tunnel.LayersOverview, typeof(LayersForm)))
				return;

			LayersForm layersForm = new LayersForm(this);
			layersForm.Text = Tunnel.LayersOverview;
			layersForm.BindingSource.DataSource = Model.DesignModel.LayerCollection;
			AddForm(layersForm);
			layersForm.CanvasControl.ZoomAll();
		}

		public void ShowLayer(string layerName)
		{
			if(ActivateForm(layerName, typeof(LayerForm)))
				return;

			LayerForm layerForm = new LayerForm(this);
			layerForm.Text = layerName;
			// A LayerForm has a second canvas. AddForm wires only CanvasControl, so the profile
			// canvas gets the coordinate display and the zoom toolbar here.
			layerForm.ProfileCanvasControl.MouseMove += CanvasControl_MouseMove;
			layerForm.ProfileCanvasControl.MouseActionControl =
				(ICanvasMouseActionControl) MainForm.ZoomToolStripControl;
			Layer layer = Model.DesignModel.FindLayer(layerName);
			if(!string.IsNullOrEmpty(layer.Name))
			{
				layerForm.BindingSource.DataSource = layer;
				AddForm(layerForm);
				layerForm.CanvasControl.ZoomAll();
				layerForm.ProfileCanvasControl.ZoomAll();
			}
		}

		public void ShowRotations()
		{
			if(ActivateForm(Tunnel.RotationsOverview, typeof(RotationsForm)))
				return;
			RotationsForm rotationsForm = new RotationsForm(this);
			rotationsForm.Text = Tunnel.RotationsOverview;
			rotationsForm.BindingSource.DataSource = Model.DesignModel.RotationTableCollection;
			AddForm(rotationsForm);
			rotationsForm.CanvasControl.ZoomAll();
		}

		/// <param name="formText">Den im Tab angezeigte Text</param>
		/// <param name="type">Typ des Formular</param>
		private bool ActivateForm(string formText, Type type)
		{
			foreach(MdiTabControl.TabPage tabPage in MainForm.TabControl.TabPages)
			{
				// Requires the exact form type and an ordinal, case-sensitive match of the tab
				// text, so a profile and a layer with the same name do not collide. The first
				// match is selected.
				if(tabPage.Form.GetType() == type)
				{
					Form form = tabPage.Form as Form;
					if(string.Equals(form.Text, formText, StringComparison.Ordinal))
					{
						MainForm.TabControl.TabPages[form].Select();
						return true;
					}
				}
			}
			return false;
		}

		/// <param name="form">Formular, dass be Benutzer geöffnet wird</param>
		private void AddForm(Form form)
		{
			// Canvas forms drive the zoom toolbar. When a form is entered, the toolbar is pointed
			// at that form's canvas.
			HzSplitedForm splitedForm = form as HzSplitedForm;
			if(splitedForm != null)
			{
				splitedForm.CanvasControl.MouseActionControl = MainForm.ZoomToolStripControl;
				splitedForm.CanvasControl.MouseMove += CanvasControl_MouseMove;
				//Daten beim Wechseln des Formulars mitteilen.
				splitedForm.Enter += delegate(object sender, EventArgs e)
				{
					LinkMdiFormToMainForm(sender as Form);
				};
			}
			// The tab page that wraps the form is kept in the form's Tag.
			form.Tag = MainForm.TabControl.TabPages.Add(form);
		}

		/// <param name="form">wird zum Tischchen in der MainForm</param>
		private void LinkMdiFormToMainForm(Form form)
		{
			HzSplitedForm splitdForm = form as HzSplitedForm;
			if(splitdForm != null)
				MainForm.ZoomToolStripControl.CanvasControl = splitdForm.CanvasControl;
		}

		/// <summary>
		/// Berechnet die Mausposition in WeltKoordinatn die statusbar der MainForm
		/// </summary>
		private void CanvasControl_MouseMove(object sender, MouseEventArgs e)
		{
			// Does nothing until the canvas has a device-to-world matrix.
			Canvas canvas = sender as Canvas;
			if(canvas.MatrixDevice2Word != null)
			{
				PointF[] pts = new[] {new PointF(e.X, e.Y)};
				canvas.MatrixDevice2Word.TransformPoints(pts);
				// For example, a world X of 2500 with a LinearUnitFactor of 1000 is shown as
				// 2.500, using the current culture's separators.
				pts[0].X /= (float)Model.LinearUnitFactor; //pixel -> mm ; mm -> [meter, feet, secfeet, usfeet];
				pts[0].Y /= (float)Model.LinearUnitFactor; //pixel -> mm ; mm -> [meter, feet, secfeet, usfeet];
				CanvasCoords = string.Format("{0:N3} ; {1:N3}", pts[0].X, pts[0].Y);
			}
		}

		public void FrozenLinearUnit(LinearUnit unit)
		{
			Trace.TraceError("FrozenLinearUnit: Unknnown unit can not been frozen.");
			// The design's unit is assigned before the checks, so it stays changed even when an
			// unknown unit makes the method return without freezing.
			Model.DesignModel.LinearUnit = unit;
			int v = (int)unit;
			// The numeric value of the unit picks the display unit: 1 to 99 gives Meter, 100 and
			// above gives Foot. USSurveyFoot is tested ahead of the ≥100 branch, which would
			// otherwise send it to Foot. Zero or a negative value is rejected.
			if(v > 0 && v < 100)
				Model.LinearUnit = TunnelModel.LinearUnits.Meter;
			else if (unit == LinearUnit.USSurveyFoot)
			   Model.LinearUnit = TunnelModel.LinearUnits.USFoot;
			else if(v >= 100)
				Model.LinearUnit = TunnelModel.LinearUnits.Foot;
			else 
			{
				Trace.TraceError("FrozenLinearUnit: unknown unit");
				return;
			}
			_isLinearUnitFrozen = true;
			MainForm.FrozenLinearUnit();
		}

	}
}
