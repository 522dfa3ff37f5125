namespace TunnelEditor.GUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ZENLARIX.Forms;

    using D2F;

    /// <summary>
    /// Represents the form for type <see cref="TheoreticalProfile"/>.
    /// </summary>
    partial class TheoreticalProfileForm
    {
        #region Fields

        private IContainer components;

        /// <summary>
        /// 轴曲线的对象数据，元素类型为 <see cref="MutatableSegment"/>类型的链表 
        /// </summary>
        private BindingSource _segmentCollectionBindingSource;

        /// <summary>
        /// 轴线对象的适配源. 
        /// </summary>
        private BindingSource _theoreticalProfileBindingSource;

        /// <summary>
        /// 线元表格控件. 
        /// </summary>
        private DataGridView uxSegments;

        private DataGridViewTextBoxColumn _ColX;

        private DataGridViewTextBoxColumn _ColY;

        private DataGridViewComboBoxColumn _ColType;

        private DataGridViewTextBoxColumn _ColRadius;

        private DataGridViewTextBoxColumn _ColLength;

        private DataGridViewTextBoxColumn _ColCenterX;

        private DataGridViewTextBoxColumn _ColCenterY;

        /// <summary>
        /// 重绘线元数据行时获取的线元类型，
        /// 线元队列中终点的数据行设置为不可编辑状态
        /// </summary>
        private Segment.SegmentTypes _RenderingRowType;

        #endregion

        #region Dispose Method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed;
        /// otherwise, false.
        /// </param>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _theoreticalProfileBindingSource = new System.Windows.Forms.BindingSource(components);
            _segmentCollectionBindingSource = new System.Windows.Forms.BindingSource(components);
            _ColCenterY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _ColCenterX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _ColLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _ColRadius = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _ColType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            _ColY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _ColX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            uxSegments = new System.Windows.Forms.DataGridView();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_theoreticalProfileBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_segmentCollectionBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uxSegments).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.AutoScroll = true;
            splitContainer1.Panel2.Controls.Add(uxSegments);
            // 
            // uxCanvas
            // 
            uxCanvas.Text = "TheoreticalProfileCanvas";
            // 
            // _theoreticalProfileBindingSource
            // 
            _theoreticalProfileBindingSource.DataSource = typeof(TheoreticalProfile);
            // 
            // _segmentCollectionBindingSource
            // 
            _segmentCollectionBindingSource.AllowNew = true;
            _segmentCollectionBindingSource.DataMember = "SegmentCollection";
            _segmentCollectionBindingSource.DataSource = _theoreticalProfileBindingSource;
            _segmentCollectionBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(SegmentCollectionBindingSource_AddingNew);
            // 
            // _ColCenterY
            // 
            _ColCenterY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _ColCenterY.DataPropertyName = "CenterY";
            _ColCenterY.HeaderText = "CenterY";
            _ColCenterY.Name = "_ColCenterY";
            _ColCenterY.ReadOnly = true;
            // 
            // _ColCenterX
            // 
            _ColCenterX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _ColCenterX.DataPropertyName = "CenterX";
            _ColCenterX.HeaderText = "CenterX";
            _ColCenterX.Name = "_ColCenterX";
            _ColCenterX.ReadOnly = true;
            // 
            // _ColLength
            // 
            _ColLength.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _ColLength.DataPropertyName = "Length";
            _ColLength.HeaderText = "Length";
            _ColLength.Name = "_ColLength";
            _ColLength.ReadOnly = true;
            // 
            // _ColRadius
            // 
            _ColRadius.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _ColRadius.DataPropertyName = "Radius";
            _ColRadius.HeaderText = "Radius";
            _ColRadius.Name = "_ColRadius";
            // 
            // _ColType
            // 
            _ColType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _ColType.DataPropertyName = "SegmentType";
            _ColType.HeaderText = "Type";
            _ColType.Name = "_ColType";
            // 
            // _ColY
            // 
            _ColY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _ColY.DataPropertyName = "Y";
            _ColY.HeaderText = "Y";
            _ColY.Name = "_ColY";
            // 
            // _ColX
            // 
            _ColX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _ColX.DataPropertyName = "X";
            _ColX.HeaderText = "X";
            _ColX.Name = "_ColX";
            // 
            // uxSegments
            // 
            uxSegments.AllowUserToAddRows = false;
            uxSegments.AutoGenerateColumns = false;
            uxSegments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { _ColX, _ColY, _ColType, _ColRadius, _ColLength, _ColCenterX, _ColCenterY });
            uxSegments.DataSource = _segmentCollectionBindingSource;
            uxSegments.Dock = System.Windows.Forms.DockStyle.Fill;
            uxSegments.Location = new System.Drawing.Point(0, 0);
            uxSegments.MultiSelect = false;
            uxSegments.Name = "uxSegments";
            uxSegments.Size = new System.Drawing.Size(709, 180);
            uxSegments.TabIndex = 1;
            uxSegments.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(uxSegments_RowPrePaint);
            uxSegments.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(uxSegments_CellFormatting);
            uxSegments.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(uxSegments_CellParsing);
            uxSegments.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(uxSegments_DataError);
            uxSegments.KeyPress += new System.Windows.Forms.KeyPressEventHandler(uxSegments_KeyPress);
            // 
            // TheoreticalProfileForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(713, 457);
            DataBindings.Add(new System.Windows.Forms.Binding("Text", _theoreticalProfileBindingSource, "Name", true));
            Name = "TheoreticalProfileForm";
            Text = "ProfileForm";
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_theoreticalProfileBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)_segmentCollectionBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)uxSegments).EndInit();
            ResumeLayout(false);
        }
    }
}
