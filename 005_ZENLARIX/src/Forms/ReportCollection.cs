using System;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Text;


namespace ZENLARIX.Forms {
	#region ReportCollection class
	// -----------------------------------------------------------------------------------
	/// <summary>
	/// A collection of report messages.
	/// </summary>
	public class ReportCollection : Collection<ReportItem> {
		#region Member data
		private int                 _IndentLevel;
		private string              _IndentStr          = string.Empty;
		private int                 _InfoCount;
		private int                 _WarningCount;
		private int                 _ErrorCount;
		#endregion

		#region Access methods
        #region Attributes & Properties
		public int IndentLevel {
			get { return(_IndentLevel); }
			set {
				_IndentLevel = value;
				// -- Compute an indentation.
				//
				StringBuilder   strb = new StringBuilder(Math.Max(0, _IndentLevel));
				// Each level adds four spaces; level 2 gives eight, and zero or negative levels
				// give no indentation.
				for (int i=0; i<_IndentLevel; ++i) {
					strb.Append("    ");
				}
				_IndentStr = strb.ToString();
			}
		}

		public int InfoCount {
			get { return(_InfoCount); }
		}

		public int WarningCount {
			get { return(_WarningCount); }
		}

		public int ErrorCount {
			get { return(_ErrorCount); }
		}
        #endregion
        #region Constructors

		// -----------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		public ReportCollection() {
		} // ReportCollection::ReportCollection
		#endregion
        #region Compute methods

		// -----------------------------------------------------------------
		/// <summary>
		/// Increase the indent level?
		/// </summary>
		public void Indent() {
			IndentLevel++;
		} // ReportCollection::Indent


		// -----------------------------------------------------------------
		/// <summary>
		/// Decrease the indent level?
		/// </summary>
		public void UnIndent() {
			// Can go below zero; the text is then unindented, and Indent must be called again
			// before any indentation reappears.
			IndentLevel--;
		} // ReportCollection::UnIndent


		// -----------------------------------------------------------------
		/// <summary>
		/// Add a report item.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="type">Type of message.</param>
		public void Add(string message, ReportItem.MessageType type) {
			// Unlike AddMessage, AddInfo, AddWarning and AddError, this adds no indentation.
			Add(new ReportItem(message, type));
		} // ReportCollection::Add


		// -----------------------------------------------------------------
		/// <summary>
		/// Add a message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void AddMessage(string message) {
			string      indentedMsg = _IndentStr + message;
			// Plain messages are stored but never counted by UpdateCounter.
			Add(new ReportItem(indentedMsg, ReportItem.MessageType.Message));
		} // ReportCollection::AddMessage


		// -----------------------------------------------------------------
		/// <summary>
		/// Add a message.
		/// </summary>
		public void AddMessage(string format, params object[] args) {
			// The invariant culture keeps number formatting the same regardless of the user's
			// locale.
			AddMessage(string.Format(CultureInfo.InvariantCulture, format, args));
		} // ReportCollection::AddMessage

		// -----------------------------------------------------------------
		/// <summary>
		/// Add info.
		/// </summary>
		/// <param name="message">Message.</param>
		public void AddInfo(string message) {
			string      indentedMsg = _IndentStr + message;
			Add(new ReportItem(indentedMsg, ReportItem.MessageType.Info));
		} // ReportCollection::AddInfo


		// -----------------------------------------------------------------
		/// <summary>
		/// Add info.
		/// </summary>
		public void AddInfo(string format, params object[] args) {
			AddInfo(string.Format(CultureInfo.InvariantCulture, format, args));
		} // ReportCollection::AddInfo


		// -----------------------------------------------------------------
		/// <summary>
		/// Add warning.
		/// </summary>
		/// <param name="message">Message.</param>
		public void AddWarning(string message) {
			string      indentedMsg = _IndentStr + message;
			// Warnig is the enum member's own spelling, and UpdateCounter counts warnings under
			// it.
			Add(new ReportItem(indentedMsg, ReportItem.MessageType.Warnig));
		} // ReportCollection::AddWarning


		// -----------------------------------------------------------------
		/// <summary>
		/// Add warning.
		/// </summary>
		public void AddWarning(string format, params object[] args) {
			AddWarning(string.Format(CultureInfo.InvariantCulture, format, args));
		} // ReportCollection::AddWarning


		// -----------------------------------------------------------------
		/// <summary>
		/// Add error.
		/// </summary>
		/// <param name="message">Message.</param>
		public void AddError(string message) {
			string      indentedMsg = _IndentStr + message;
			Add(new ReportItem(indentedMsg, ReportItem.MessageType.Error));
		} // ReportCollection::AddError


		// -----------------------------------------------------------------
		/// <summary>
		/// Add error.
		/// </summary>
		public void AddError(string format, params object[] args) {
			AddError(string.Format(CultureInfo.InvariantCulture, format, args));
		} // ReportCollection::AddError


        // -----------------------------------------------------------------
        /// <summary>
        /// Append a report collection and indent its content by current
        /// indentation level.
        /// </summary>
        /// <param name="other">The other collection.</param>
		public void Add(ReportCollection other) {
			// A null collection is ignored.
			if (other == null) {
				return;
			}

			// -- Copy items over to this collection with current indentation.
			//
			foreach (ReportItem item in other) {
				// Items keep their own indentation and gain this collection's prefix as well; at
				// level 1, "    x" becomes "        x".
				item.Message = _IndentStr + item.Message;
				Add(item);
			}
		} // ReportCollection::Add
        #endregion
        #endregion

		#region Overrides
		// -----------------------------------------------------------------
		/// <summary>
		/// Insert item.
		/// </summary>
		/// <param name="index">The position where to insert.</param>
		/// <param name="item">The item.</param>
		protected override void InsertItem(int index, ReportItem item) {
			base.InsertItem(index, item);
			// Counting after the base insert leaves the counters unchanged if the insert throws.
			UpdateCounter(item, true);
		} // ReportCollection::InsertItem


		// -----------------------------------------------------------------
		/// <summary>
		/// Set item.
		/// </summary>
		/// <param name="index">The position where.</param>
		/// <param name="item">The item.</param>
		protected override void SetItem(int index, ReportItem item) {
			// The outgoing item's type is subtracted and the incoming one's added, so a
			// replacement keeps the totals exact.
			UpdateCounter(Items[index], false);
			UpdateCounter(item, true);
			base.SetItem(index, item);
		} // ReportCollection::SetItem


		// -----------------------------------------------------------------
		/// <summary>
		/// Remove item.
		/// </summary>
		/// <param name="index">The position from where to remove.</param>
		protected override void RemoveItem(int index) {
			// The item is read before removal, because afterwards the index no longer refers to
			// it.
			UpdateCounter(Items[index], false);
			base.RemoveItem(index);
		} // ReportCollection::RemoveItem


		// -----------------------------------------------------------------
		/// <summary>
		/// Clear all items.
		/// </summary>
		protected override void ClearItems() {
			base.ClearItems();
			// Every item is gone, so all counters restart at zero.
			_ErrorCount     = 0;
			_InfoCount      = 0;
			_WarningCount   = 0;
		} // ReportCollection::Clear


		// -----------------------------------------------------------------
		/// <summary>
		/// Update counters.
		/// </summary>
		/// <param name="item">The report item.</param>
		/// <param name="adding">True to update, false to subtract.</param>
		private void UpdateCounter(ReportItem item, bool adding) {
			int     delta = adding ? +1 : -1;

			switch(item.Type) {
				case ReportItem.MessageType.Info:
				_InfoCount      += delta;
				break;

				case ReportItem.MessageType.Error:
				_ErrorCount     += delta;
				break;

				case ReportItem.MessageType.Warnig:
				_WarningCount   += delta;
				break;

				// Plain messages and any other types are not counted.
				default:
				// -- Do not count the other types.
				break;
			}
		} // ReportCollection::UpdateCounter
		#endregion
	} // ReportCollection
	#endregion
} // ZENLARIX.Forms
