/*
 * Shows stored numbers in user units and converts typed numbers back to stored units by handling
 * the CellFormatting and CellParsing events of one DataGridView. Cells in columns listed in
 * LinearColumnCollection are divided by the linear factor for display and multiplied by it on
 * entry. Cells in columns listed in AngularColumnCollection go through the Units helpers named for
 * the selected angular unit, with RadTo... for display and ...ToRad for entry. The two column
 * lists start empty and are filled by the caller. The factor and unit can be replaced at any time
 * and take effect on the next formatted or parsed cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLARIX;

namespace TunnelEditor.GUI
{
	public class CellUnitConverter : Component
	{
		/// <summary>
		/// Assigning this through the property subscribes both handlers, so the grid must be set
		/// before any conversion happens.
		/// </summary>
		private DataGridView _dataGridViewToConvert;
		private double _linearFactor;
		private TunnelModel.AngularUnits _angularUnit;
		/// <summary>
		/// Columns are matched by their Index, so an entry only affects the grid that owns that
		/// column.
		/// </summary>
		private List<DataGridViewColumn> _linearColumnCollection = new List<DataGridViewColumn>();
		private List<DataGridViewColumn> _angularColumnCollection = new List<DataGridViewColumn>();

		public DataGridView DataGridViewToConvert
		{
			get { return _dataGridViewToConvert; }
			set
			{
				_dataGridViewToConvert = value;
				if (_dataGridViewToConvert != null)
				{
					_dataGridViewToConvert.CellFormatting += CellFormatting;
					_dataGridViewToConvert.CellParsing += CellParsing;
					CommondFunctions.ParseCellsUnderMono(_dataGridViewToConvert);
				}
			}
		}

		public List<DataGridViewColumn> LinearColumnCollection
		{
			get { return _linearColumnCollection; }
		}

		public double LinearFactor
		{
			set { _linearFactor = value; }
		}

		public List<DataGridViewColumn> AngularColumnCollection
		{
			get { return _angularColumnCollection; }
		}

		public TunnelModel.AngularUnits AngularUnit
		{
			set { _angularUnit = value; }
		}

		/// <summary> Initialisiert ein instanz von CellUnitConverter</summary>
		public CellUnitConverter(DataGridView dataGridView,
			double linearFactor, TunnelModel.AngularUnits angularUnit)
		{
			// Goes through the property setter rather than the field so that the grid's events get
			// wired up here.
			DataGridViewToConvert = dataGridView;
			_linearFactor = linearFactor;
			_angularUnit = angularUnit;
		}

		/// <summary>Ereignishandler für die Methode DataGridView.CellFormatting</summary>
		/// <param name="sender">Steuerelement DataGridView</param>
		/// <param name="e">e.Value ist der zu formatierende Wert</param>
		protected virtual void CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Empty cells are handed back to the grid untouched.
			if (e.Value == null || string.IsNullOrEmpty(e.Value.ToString()))
			{
				e.FormattingApplied = false;
				return;
			}
			foreach (DataGridViewColumn column in LinearColumnCollection)
			{
				if (e.ColumnIndex == column.Index)
				{
					double number;
					try
					{
						// Formatting and parsing use the current culture in the same way, so a
						// value formatted for display parses back to the same number.
						number = double.Parse(e.Value.ToString());
						// For example, with a factor of 1000 a stored 2500 is shown as 2.5.
						// FormattingApplied stays false, so the grid still applies its own format
						// to the converted double.
						e.Value = number / _linearFactor;
					}
					catch (Exception)
					{
						// A value that cannot be read as a number is shown as stored.
						e.FormattingApplied = false;
						return;
					}
				}
			}
			foreach (DataGridViewColumn column in AngularColumnCollection)
			{
				if (e.ColumnIndex == column.Index)
				{
					double number;
					try
					{
						number = double.Parse(e.Value.ToString());
					}
					catch (Exception)
					{
						e.FormattingApplied = false;
						return;
					}
					// Angular units not named here leave the stored value on screen.
					switch (_angularUnit)
					{
						case TunnelModel.AngularUnits.Degrees:
							e.Value = Units.RadToDeg(number);
							break;
						case TunnelModel.AngularUnits.Gons:
							e.Value = Units.RadToGra(number);
							break;
						case TunnelModel.AngularUnits.Percent:
							e.Value = Units.RadToPercent(number);
							break;
					}
				}
			}
		}

		/// <summary>Ereignishandler für die Methode DataGridView.CellParsing</summary>
		/// <param name="sender">Steuerelement DataGridView</param>
		/// <param name="e">e.Value ist der zu parsierende Wert</param>
		protected virtual void CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if (e.Value == null || string.IsNullOrEmpty(e.Value.ToString()))
			{
				e.ParsingApplied = false;
				return;
			}
			foreach (DataGridViewColumn column in LinearColumnCollection)
			{
				if (e.ColumnIndex == column.Index)
				{
					double number;
					try
					{
						number = double.Parse(e.Value.ToString());
						// For example, with a factor of 1000 the typed value 2.5 is stored as
						// 2500.
						e.Value = number * _linearFactor;
						e.ParsingApplied = true;
					}
					catch (Exception)
					{
						e.ParsingApplied = false;
						return;
					}
				}
			}
			foreach (DataGridViewColumn column in AngularColumnCollection)
			{
				if (e.ColumnIndex == column.Index)
				{
					double number;
					try
					{
						number = double.Parse(e.Value.ToString());
					}
					catch
					{
						e.ParsingApplied = false;
						return;
					}
					switch (_angularUnit)
					{
						case TunnelModel.AngularUnits.Degrees:
							e.Value = Units.DegToRad(number);
							e.ParsingApplied = true;
							break;
						case TunnelModel.AngularUnits.Gons:
							e.Value = Units.GraToRad(number);
							e.ParsingApplied = true;
							break;
						case TunnelModel.AngularUnits.Percent:
							e.Value = Units.PercentToRad(number);
							e.ParsingApplied = true;
							break;
						// An unrecognised angular unit leaves the typed text for the grid to
						// parse.
						default:
							e.ParsingApplied = false;
							break;
					}
				}
			}
		}

		private static class InternalMessages
		{
			public const string ErrFormatingCell = "Error formating cell.";
			public const string ErrParsingCell = "Error parsing cell.";
		}
	}
}
