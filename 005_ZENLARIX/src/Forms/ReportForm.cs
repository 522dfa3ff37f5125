/*
 * Shows report messages in a dialog list, one row per message line, each with an information,
 * warning or error icon. Callers fill Items, a ReportCollection created on first access, and then
 * show the form. OnShown picks the window icon from the error and warning counts and turns each
 * item into rows through AddItem. Reset empties both the collection and the rows; the constructor
 * calls it after registering the three icons under the names of the Icons values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLARIX.Forms
{
    public class ReportForm : Form
    {
        /// <summary>
        /// Backing field for Items. It stays null until the Items getter first runs, and that
        /// getter never returns null.
        /// </summary>
        private ReportCollection _Items;
        private IContainer components;
        private Button btnOK;
        private ListView listView;
        private ImageList imageList;

        public ReportCollection Items
        {
            get
            {
                if (_Items == null)
                {
                    _Items = new ReportCollection();
                }
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }
        public ReportForm()
        {
            InitializeComponent();
            // Each icon is keyed by its enum name. These are the same keys AddItem passes to
            // listView.Items.Add, which is how each row finds its image.
            imageList.Images.Add(Icons.Info.ToString(), SystemIcons.Information);
            imageList.Images.Add(Icons.Warning.ToString(), SystemIcons.Warning);
            imageList.Images.Add(Icons.Error.ToString(), SystemIcons.Error);
            Reset();
        }

        //
        // 摘要:
        //     清空报告.
        public void Reset()
        {
            listView.Items.Clear();
            Items.Clear();
        }
        //
        // 摘要:
        //     这个窗口打开的时候做初始化数据.
        //
        // 参数:
        //   e:
        protected override void OnShown(EventArgs e)
        {
            // The window icon follows severity: any error beats warnings, and the information icon
            // is used only when both counts are zero.
            if (Items.ErrorCount > 0)
            {
                Icon = SystemIcons.Error;
            }
            else if (Items.WarningCount > 0)
            {
                Icon = SystemIcons.Warning;
            }
            else
            {
                Icon = SystemIcons.Information;
            }
            base.OnShown(e);
            // Rows are appended to whatever listView already holds; only Reset clears them.
            foreach (ReportItem item in Items)
            {
                if (!item.Message.Contains(Environment.NewLine))
                {
                    AddItem(item);
                    continue;
                }
                // A message containing Environment.NewLine becomes several rows. For "A" + NewLine
                // + "B", row "A" keeps the item's type and row "B" gets MessageType.Message, which
                // hits AddItem's default case and shows no icon. Blank lines are dropped by
                // RemoveEmptyEntries.
                string[] array = item.Message.Split(new string[1]
                {
                Environment.NewLine
                }, StringSplitOptions.RemoveEmptyEntries);
                AddItem(new ReportItem(array[0], item.Type));
                for (int i = 1; i < array.Length; i++)
                {
                    AddItem(new ReportItem(array[i], ReportItem.MessageType.Message));
                }
            }
        }

        private void AddItem(ReportItem item)
        {
            switch (item.Type)
            {
                case ReportItem.MessageType.Info:
                    listView.Items.Add(item.Message, Icons.Info.ToString());
                    break;
                case ReportItem.MessageType.Warnig:
                    listView.Items.Add(item.Message, Icons.Warning.ToString());
                    break;
                case ReportItem.MessageType.Error:
                    listView.Items.Add(item.Message, Icons.Error.ToString());
                    break;
                default:
                    listView.Items.Add(item.Message);
                    break;
            }
        }

        /// <summary>
        /// Keeps the single column 3 pixels narrower than the list while the list resizes with its
        /// four-side anchor.
        /// </summary>
        private void listView_Resize(object sender, EventArgs e)
        {
            listView.Columns[0].Width = listView.Width - 3;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOK is both AcceptButton and CancelButton and carries DialogResult.Cancel, so Enter
        /// and Esc both close the dialog with that result.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            btnOK = new Button();
            listView = new ListView();
            imageList = new ImageList(components);
            ColumnHeader columnHeader = new ColumnHeader();
            SuspendLayout();
            columnHeader.Text = "";
            columnHeader.Width = 480;
            btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnOK.DialogResult = DialogResult.Cancel;
            btnOK.Location = new Point(455, 272);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(73, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            listView.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            listView.CausesValidation = false;
            ColumnHeader[] columns = new ColumnHeader[1]
            {
            columnHeader
            };
            listView.Columns.AddRange(columns);
            listView.GridLines = true;
            listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView.LargeImageList = imageList;
            listView.Location = new Point(13, 12);
            listView.Name = "listView";
            listView.ShowGroups = false;
            listView.Size = new Size(513, 254);
            listView.SmallImageList = imageList;
            listView.TabIndex = 2;
            listView.TabStop = false;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = View.Details;
            listView.Resize += listView_Resize;
            imageList.ColorDepth = ColorDepth.Depth8Bit;
            imageList.ImageSize = new Size(15, 15);
            imageList.TransparentColor = Color.Transparent;
            AcceptButton = btnOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnOK;
            CausesValidation = false;
            base.ClientSize = new Size(540, 307);
            base.Controls.Add(listView);
            base.Controls.Add(btnOK);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Report";
            ShowInTaskbar = false;
            Text = "Report";
            ResumeLayout(false);
        }
        private enum Icons
        {
            Info,
            Warning,
            Error
        }
    }
}
