/*
 * Runs a modal dialog that gathers the sources for importing a stream network. These are a
 * polyline shapefile with its paired .dbf, a nodes .dbf and a relationships .dbf, plus which
 * column of each file holds the IDs or coordinates. It also gathers which numeric properties to
 * import, a destination series name and step, and west and south offsets. Each Browse handler
 * stores the chosen path, reads the file's columns through ShapeFileToNetwork.GetColumnInfo and
 * refills the matching selectors, and the shapefile browse also fills the property grid and seeds
 * the offsets. Import runs every validator against the WorkspaceManager given to the constructor
 * and sets DialogResult.OK only when all pass. The caller then reads the choices through the
 * public properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;


namespace HexSimGUI
{
	//-----------------------------------------------------------------------
	//
	// import_stream_network_dialog
	//
	//-----------------------------------------------------------------------

	public class ImportStreamNetworkDialog : Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer component container only on an explicit dispose, then lets the
		/// base form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a 5-column, 25-row table: column 3 absorbs spare width, row 16 (the property
		/// grid) absorbs spare height, and rows 0, 14, 17 and 23 are fixed spacers. Import has no
		/// DialogResult of its own, so the form closes only when its click handler sets one; Cancel
		/// closes directly.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportStreamNetworkDialog));
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._lblSeries = new System.Windows.Forms.Label();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._cbxStep = new System.Windows.Forms.ComboBox();
			this._lblStep = new System.Windows.Forms.Label();
			this._cbxSeries = new System.Windows.Forms.ComboBox();
			this._lblXoffset = new System.Windows.Forms.Label();
			this._nbxXoffset = new HexSimGUIUtils.NumDoubleBox();
			this._lblYoffset = new System.Windows.Forms.Label();
			this._nbxYoffset = new HexSimGUIUtils.NumDoubleBox();
			this._lblShapefile = new System.Windows.Forms.Label();
			this._lblNodesFile = new System.Windows.Forms.Label();
			this._lblJunctionsFile = new System.Windows.Forms.Label();
			this._tbxShapefile = new System.Windows.Forms.TextBox();
			this._tbxNodesFile = new System.Windows.Forms.TextBox();
			this._tbxJunctionsFile = new System.Windows.Forms.TextBox();
			this._btnBrowseShape = new System.Windows.Forms.Button();
			this._btnBrowseJunctions = new System.Windows.Forms.Button();
			this._btnBrowseNodes = new System.Windows.Forms.Button();
			this._dgvProperties = new System.Windows.Forms.DataGridView();
			this._colUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._lblProperties = new System.Windows.Forms.Label();
			this._lblShapefileReachId = new System.Windows.Forms.Label();
			this._lblNodesNodeId = new System.Windows.Forms.Label();
			this._lblNodesXcoord = new System.Windows.Forms.Label();
			this._lblNodesYcoord = new System.Windows.Forms.Label();
			this._lblJunctionReachId = new System.Windows.Forms.Label();
			this._lblJunctionFrom = new System.Windows.Forms.Label();
			this._lblJunctionTo = new System.Windows.Forms.Label();
			this._cbxJunctionTo = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxJunctionFrom = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxJunctionReachId = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxNodesYcoord = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxNodesXcoord = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxNodesNodeId = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxShapefileReachId = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._tlp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgvProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 5;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.Controls.Add(this._lblSeries, 0, 18);
			this._tlp.Controls.Add(this._btnOK, 0, 24);
			this._tlp.Controls.Add(this._btnCancel, 4, 24);
			this._tlp.Controls.Add(this._cbxStep, 4, 19);
			this._tlp.Controls.Add(this._lblStep, 4, 18);
			this._tlp.Controls.Add(this._cbxSeries, 0, 19);
			this._tlp.Controls.Add(this._lblXoffset, 0, 20);
			this._tlp.Controls.Add(this._nbxXoffset, 2, 20);
			this._tlp.Controls.Add(this._lblYoffset, 0, 21);
			this._tlp.Controls.Add(this._nbxYoffset, 2, 21);
			this._tlp.Controls.Add(this._lblShapefile, 0, 1);
			this._tlp.Controls.Add(this._lblNodesFile, 0, 4);
			this._tlp.Controls.Add(this._lblJunctionsFile, 0, 9);
			this._tlp.Controls.Add(this._tbxShapefile, 0, 2);
			this._tlp.Controls.Add(this._tbxNodesFile, 0, 5);
			this._tlp.Controls.Add(this._tbxJunctionsFile, 0, 10);
			this._tlp.Controls.Add(this._btnBrowseShape, 4, 2);
			this._tlp.Controls.Add(this._btnBrowseJunctions, 4, 10);
			this._tlp.Controls.Add(this._btnBrowseNodes, 4, 5);
			this._tlp.Controls.Add(this._dgvProperties, 0, 16);
			this._tlp.Controls.Add(this._lblProperties, 0, 15);
			this._tlp.Controls.Add(this._lblShapefileReachId, 0, 3);
			this._tlp.Controls.Add(this._lblNodesNodeId, 0, 6);
			this._tlp.Controls.Add(this._lblNodesXcoord, 0, 7);
			this._tlp.Controls.Add(this._lblNodesYcoord, 0, 8);
			this._tlp.Controls.Add(this._lblJunctionReachId, 0, 11);
			this._tlp.Controls.Add(this._lblJunctionFrom, 0, 12);
			this._tlp.Controls.Add(this._lblJunctionTo, 0, 13);
			this._tlp.Controls.Add(this._cbxJunctionTo, 1, 13);
			this._tlp.Controls.Add(this._cbxJunctionFrom, 1, 12);
			this._tlp.Controls.Add(this._cbxJunctionReachId, 1, 11);
			this._tlp.Controls.Add(this._cbxNodesYcoord, 1, 8);
			this._tlp.Controls.Add(this._cbxNodesXcoord, 1, 7);
			this._tlp.Controls.Add(this._cbxNodesNodeId, 1, 6);
			this._tlp.Controls.Add(this._cbxShapefileReachId, 1, 3);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Margin = new System.Windows.Forms.Padding(4);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 25;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.Size = new System.Drawing.Size(656, 743);
			this._tlp.TabIndex = 0;
			// 
			// _lblSeries
			// 
			this._lblSeries.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblSeries.AutoSize = true;
			this._tlp.SetColumnSpan(this._lblSeries, 3);
			this._lblSeries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblSeries.Location = new System.Drawing.Point(4, 577);
			this._lblSeries.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblSeries.Name = "_lblSeries";
			this._lblSeries.Size = new System.Drawing.Size(100, 17);
			this._lblSeries.TabIndex = 25;
			this._lblSeries.Text = "Series Name";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._tlp.SetColumnSpan(this._btnOK, 2);
			this._btnOK.Location = new System.Drawing.Point(4, 711);
			this._btnOK.Margin = new System.Windows.Forms.Padding(4);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(100, 28);
			this._btnOK.TabIndex = 33;
			this._btnOK.Text = "Import";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(552, 711);
			this._btnCancel.Margin = new System.Windows.Forms.Padding(4);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(100, 28);
			this._btnCancel.TabIndex = 34;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _cbxStep
			// 
			this._cbxStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._cbxStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxStep.FormattingEnabled = true;
			this._cbxStep.Location = new System.Drawing.Point(531, 598);
			this._cbxStep.Margin = new System.Windows.Forms.Padding(4);
			this._cbxStep.Name = "_cbxStep";
			this._cbxStep.Size = new System.Drawing.Size(121, 24);
			this._cbxStep.TabIndex = 28;
			this._cbxStep.SelectedIndexChanged += new System.EventHandler(this._cbxStep_SelectedIndexChanged);
			this._cbxStep.Validated += new System.EventHandler(this._cbxStep_Validated);
			// 
			// _lblStep
			// 
			this._lblStep.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblStep.AutoSize = true;
			this._lblStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblStep.Location = new System.Drawing.Point(531, 577);
			this._lblStep.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblStep.Name = "_lblStep";
			this._lblStep.Size = new System.Drawing.Size(92, 17);
			this._lblStep.TabIndex = 26;
			this._lblStep.Text = "Series Step";
			// 
			// _cbxSeries
			// 
			this._cbxSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxSeries, 4);
			this._cbxSeries.FormattingEnabled = true;
			this._cbxSeries.Location = new System.Drawing.Point(4, 598);
			this._cbxSeries.Margin = new System.Windows.Forms.Padding(4);
			this._cbxSeries.Name = "_cbxSeries";
			this._cbxSeries.Size = new System.Drawing.Size(519, 24);
			this._cbxSeries.TabIndex = 27;
			this._cbxSeries.SelectedIndexChanged += new System.EventHandler(this._cbxSeries_SelectedIndexChanged);
			this._cbxSeries.Validated += new System.EventHandler(this._cbxSeries_Validated);
			// 
			// _lblXoffset
			// 
			this._lblXoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblXoffset.AutoSize = true;
			this._tlp.SetColumnSpan(this._lblXoffset, 2);
			this._lblXoffset.Location = new System.Drawing.Point(4, 633);
			this._lblXoffset.Margin = new System.Windows.Forms.Padding(4);
			this._lblXoffset.Name = "_lblXoffset";
			this._lblXoffset.Size = new System.Drawing.Size(157, 17);
			this._lblXoffset.TabIndex = 29;
			this._lblXoffset.Text = "West Edge ( in meters )";
			this._lblXoffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxXoffset
			// 
			this._nbxXoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxXoffset.AutoFormat = true;
			this._nbxXoffset.Decimals = 4;
			this._nbxXoffset.Location = new System.Drawing.Point(174, 631);
			this._nbxXoffset.Margin = new System.Windows.Forms.Padding(4);
			this._nbxXoffset.Name = "_nbxXoffset";
			this._nbxXoffset.Number = 0;
			this._nbxXoffset.Size = new System.Drawing.Size(105, 22);
			this._nbxXoffset.TabIndex = 30;
			this._nbxXoffset.Text = "0.00000000";
			// 
			// _lblYoffset
			// 
			this._lblYoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblYoffset.AutoSize = true;
			this._tlp.SetColumnSpan(this._lblYoffset, 2);
			this._lblYoffset.Location = new System.Drawing.Point(4, 663);
			this._lblYoffset.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblYoffset.Name = "_lblYoffset";
			this._lblYoffset.Size = new System.Drawing.Size(162, 17);
			this._lblYoffset.TabIndex = 31;
			this._lblYoffset.Text = "South Edge ( in meters )";
			this._lblYoffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxYoffset
			// 
			this._nbxYoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxYoffset.AutoFormat = true;
			this._nbxYoffset.Decimals = 4;
			this._nbxYoffset.Location = new System.Drawing.Point(174, 661);
			this._nbxYoffset.Margin = new System.Windows.Forms.Padding(4);
			this._nbxYoffset.Name = "_nbxYoffset";
			this._nbxYoffset.Number = 0;
			this._nbxYoffset.Size = new System.Drawing.Size(105, 22);
			this._nbxYoffset.TabIndex = 32;
			this._nbxYoffset.Text = "0.00000000";
			// 
			// _lblShapefile
			// 
			this._lblShapefile.AutoSize = true;
			this._lblShapefile.BackColor = System.Drawing.SystemColors.Control;
			this._tlp.SetColumnSpan(this._lblShapefile, 5);
			this._lblShapefile.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lblShapefile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblShapefile.Location = new System.Drawing.Point(4, 7);
			this._lblShapefile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblShapefile.Name = "_lblShapefile";
			this._lblShapefile.Size = new System.Drawing.Size(648, 17);
			this._lblShapefile.TabIndex = 0;
			this._lblShapefile.Text = "Stream Shapefile Name";
			this._lblShapefile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblNodesFile
			// 
			this._lblNodesFile.AutoSize = true;
			this._lblNodesFile.BackColor = System.Drawing.SystemColors.Control;
			this._tlp.SetColumnSpan(this._lblNodesFile, 5);
			this._lblNodesFile.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lblNodesFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblNodesFile.Location = new System.Drawing.Point(4, 95);
			this._lblNodesFile.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
			this._lblNodesFile.Name = "_lblNodesFile";
			this._lblNodesFile.Size = new System.Drawing.Size(648, 17);
			this._lblNodesFile.TabIndex = 5;
			this._lblNodesFile.Text = "Stream Nodes Datafile name";
			this._lblNodesFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblJunctionsFile
			// 
			this._lblJunctionsFile.AutoSize = true;
			this._lblJunctionsFile.BackColor = System.Drawing.SystemColors.Control;
			this._tlp.SetColumnSpan(this._lblJunctionsFile, 5);
			this._lblJunctionsFile.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lblJunctionsFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblJunctionsFile.Location = new System.Drawing.Point(4, 245);
			this._lblJunctionsFile.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
			this._lblJunctionsFile.Name = "_lblJunctionsFile";
			this._lblJunctionsFile.Size = new System.Drawing.Size(648, 17);
			this._lblJunctionsFile.TabIndex = 14;
			this._lblJunctionsFile.Text = "Stream Relationships Datafile Name";
			this._lblJunctionsFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbxShapefile
			// 
			this._tbxShapefile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._tbxShapefile, 4);
			this._tbxShapefile.Location = new System.Drawing.Point(4, 31);
			this._tbxShapefile.Margin = new System.Windows.Forms.Padding(4);
			this._tbxShapefile.Name = "_tbxShapefile";
			this._tbxShapefile.ReadOnly = true;
			this._tbxShapefile.Size = new System.Drawing.Size(519, 22);
			this._tbxShapefile.TabIndex = 1;
			this._tbxShapefile.TabStop = false;
			// 
			// _tbxNodesFile
			// 
			this._tbxNodesFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._tbxNodesFile, 4);
			this._tbxNodesFile.Location = new System.Drawing.Point(4, 119);
			this._tbxNodesFile.Margin = new System.Windows.Forms.Padding(4);
			this._tbxNodesFile.Name = "_tbxNodesFile";
			this._tbxNodesFile.ReadOnly = true;
			this._tbxNodesFile.Size = new System.Drawing.Size(519, 22);
			this._tbxNodesFile.TabIndex = 6;
			this._tbxNodesFile.TabStop = false;
			// 
			// _tbxJunctionsFile
			// 
			this._tbxJunctionsFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._tbxJunctionsFile, 4);
			this._tbxJunctionsFile.Location = new System.Drawing.Point(4, 269);
			this._tbxJunctionsFile.Margin = new System.Windows.Forms.Padding(4);
			this._tbxJunctionsFile.Name = "_tbxJunctionsFile";
			this._tbxJunctionsFile.ReadOnly = true;
			this._tbxJunctionsFile.Size = new System.Drawing.Size(519, 22);
			this._tbxJunctionsFile.TabIndex = 15;
			this._tbxJunctionsFile.TabStop = false;
			// 
			// _btnBrowseShape
			// 
			this._btnBrowseShape.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnBrowseShape.Location = new System.Drawing.Point(552, 28);
			this._btnBrowseShape.Margin = new System.Windows.Forms.Padding(4);
			this._btnBrowseShape.Name = "_btnBrowseShape";
			this._btnBrowseShape.Size = new System.Drawing.Size(100, 28);
			this._btnBrowseShape.TabIndex = 2;
			this._btnBrowseShape.Text = "Browse";
			this._btnBrowseShape.UseVisualStyleBackColor = true;
			this._btnBrowseShape.Click += new System.EventHandler(this._btnBrowseShape_Click);
			// 
			// _btnBrowseJunctions
			// 
			this._btnBrowseJunctions.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnBrowseJunctions.Location = new System.Drawing.Point(552, 266);
			this._btnBrowseJunctions.Margin = new System.Windows.Forms.Padding(4);
			this._btnBrowseJunctions.Name = "_btnBrowseJunctions";
			this._btnBrowseJunctions.Size = new System.Drawing.Size(100, 28);
			this._btnBrowseJunctions.TabIndex = 16;
			this._btnBrowseJunctions.Text = "Browse";
			this._btnBrowseJunctions.UseVisualStyleBackColor = true;
			this._btnBrowseJunctions.Click += new System.EventHandler(this._btnBrowseJunctions_Click);
			// 
			// _btnBrowseNodes
			// 
			this._btnBrowseNodes.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnBrowseNodes.Location = new System.Drawing.Point(552, 116);
			this._btnBrowseNodes.Margin = new System.Windows.Forms.Padding(4);
			this._btnBrowseNodes.Name = "_btnBrowseNodes";
			this._btnBrowseNodes.Size = new System.Drawing.Size(100, 28);
			this._btnBrowseNodes.TabIndex = 7;
			this._btnBrowseNodes.Text = "Browse";
			this._btnBrowseNodes.UseVisualStyleBackColor = true;
			this._btnBrowseNodes.Click += new System.EventHandler(this._btnBrowseNodes_Click);
			// 
			// _dgvProperties
			// 
			this._dgvProperties.AllowUserToAddRows = false;
			this._dgvProperties.AllowUserToDeleteRows = false;
			this._dgvProperties.AllowUserToResizeColumns = false;
			this._dgvProperties.AllowUserToResizeRows = false;
			this._dgvProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dgvProperties.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colUse,
            this._colName});
			this._tlp.SetColumnSpan(this._dgvProperties, 5);
			this._dgvProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dgvProperties.Location = new System.Drawing.Point(4, 422);
			this._dgvProperties.Margin = new System.Windows.Forms.Padding(4);
			this._dgvProperties.Name = "_dgvProperties";
			this._dgvProperties.RowHeadersVisible = false;
			this._dgvProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._dgvProperties.Size = new System.Drawing.Size(648, 141);
			this._dgvProperties.TabIndex = 24;
			// 
			// _colUse
			// 
			this._colUse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this._colUse.HeaderText = "Use";
			this._colUse.Name = "_colUse";
			this._colUse.Width = 39;
			// 
			// _colName
			// 
			this._colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colName.HeaderText = "Property Name";
			this._colName.Name = "_colName";
			this._colName.ReadOnly = true;
			this._colName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this._colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// _lblProperties
			// 
			this._lblProperties.AutoSize = true;
			this._tlp.SetColumnSpan(this._lblProperties, 3);
			this._lblProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblProperties.Location = new System.Drawing.Point(4, 401);
			this._lblProperties.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblProperties.Name = "_lblProperties";
			this._lblProperties.Size = new System.Drawing.Size(154, 17);
			this._lblProperties.TabIndex = 23;
			this._lblProperties.Text = "Available Properties";
			this._lblProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblShapefileReachId
			// 
			this._lblShapefileReachId.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblShapefileReachId.AutoSize = true;
			this._lblShapefileReachId.Location = new System.Drawing.Point(4, 67);
			this._lblShapefileReachId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblShapefileReachId.Name = "_lblShapefileReachId";
			this._lblShapefileReachId.Size = new System.Drawing.Size(66, 17);
			this._lblShapefileReachId.TabIndex = 3;
			this._lblShapefileReachId.Text = "Reach ID";
			this._lblShapefileReachId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblNodesNodeId
			// 
			this._lblNodesNodeId.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblNodesNodeId.AutoSize = true;
			this._lblNodesNodeId.Location = new System.Drawing.Point(4, 155);
			this._lblNodesNodeId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblNodesNodeId.Name = "_lblNodesNodeId";
			this._lblNodesNodeId.Size = new System.Drawing.Size(59, 17);
			this._lblNodesNodeId.TabIndex = 8;
			this._lblNodesNodeId.Text = "Node ID";
			this._lblNodesNodeId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblNodesXcoord
			// 
			this._lblNodesXcoord.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblNodesXcoord.AutoSize = true;
			this._lblNodesXcoord.Location = new System.Drawing.Point(4, 186);
			this._lblNodesXcoord.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblNodesXcoord.Name = "_lblNodesXcoord";
			this._lblNodesXcoord.Size = new System.Drawing.Size(89, 17);
			this._lblNodesXcoord.TabIndex = 10;
			this._lblNodesXcoord.Text = "X-coordinate";
			this._lblNodesXcoord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblNodesYcoord
			// 
			this._lblNodesYcoord.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblNodesYcoord.AutoSize = true;
			this._lblNodesYcoord.Location = new System.Drawing.Point(4, 217);
			this._lblNodesYcoord.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblNodesYcoord.Name = "_lblNodesYcoord";
			this._lblNodesYcoord.Size = new System.Drawing.Size(89, 17);
			this._lblNodesYcoord.TabIndex = 12;
			this._lblNodesYcoord.Text = "Y-coordinate";
			this._lblNodesYcoord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblJunctionReachId
			// 
			this._lblJunctionReachId.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblJunctionReachId.AutoSize = true;
			this._lblJunctionReachId.Location = new System.Drawing.Point(4, 305);
			this._lblJunctionReachId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblJunctionReachId.Name = "_lblJunctionReachId";
			this._lblJunctionReachId.Size = new System.Drawing.Size(66, 17);
			this._lblJunctionReachId.TabIndex = 17;
			this._lblJunctionReachId.Text = "Reach ID";
			this._lblJunctionReachId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblJunctionFrom
			// 
			this._lblJunctionFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblJunctionFrom.AutoSize = true;
			this._lblJunctionFrom.Location = new System.Drawing.Point(4, 336);
			this._lblJunctionFrom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblJunctionFrom.Name = "_lblJunctionFrom";
			this._lblJunctionFrom.Size = new System.Drawing.Size(40, 17);
			this._lblJunctionFrom.TabIndex = 19;
			this._lblJunctionFrom.Text = "From";
			this._lblJunctionFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblJunctionTo
			// 
			this._lblJunctionTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblJunctionTo.AutoSize = true;
			this._lblJunctionTo.Location = new System.Drawing.Point(4, 367);
			this._lblJunctionTo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblJunctionTo.Name = "_lblJunctionTo";
			this._lblJunctionTo.Size = new System.Drawing.Size(25, 17);
			this._lblJunctionTo.TabIndex = 21;
			this._lblJunctionTo.Text = "To";
			this._lblJunctionTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxJunctionTo
			// 
			this._cbxJunctionTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxJunctionTo, 3);
			this._cbxJunctionTo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxJunctionTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxJunctionTo.EmptyStringText = ">>> None Selected <<<";
			this._cbxJunctionTo.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxJunctionTo.FormattingEnabled = true;
			this._cbxJunctionTo.Location = new System.Drawing.Point(101, 364);
			this._cbxJunctionTo.Margin = new System.Windows.Forms.Padding(4);
			this._cbxJunctionTo.Name = "_cbxJunctionTo";
			this._cbxJunctionTo.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxJunctionTo.Size = new System.Drawing.Size(422, 23);
			this._cbxJunctionTo.TabIndex = 22;
			// 
			// _cbxJunctionFrom
			// 
			this._cbxJunctionFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxJunctionFrom, 3);
			this._cbxJunctionFrom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxJunctionFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxJunctionFrom.EmptyStringText = ">>> None Selected <<<";
			this._cbxJunctionFrom.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxJunctionFrom.FormattingEnabled = true;
			this._cbxJunctionFrom.Location = new System.Drawing.Point(101, 333);
			this._cbxJunctionFrom.Margin = new System.Windows.Forms.Padding(4);
			this._cbxJunctionFrom.Name = "_cbxJunctionFrom";
			this._cbxJunctionFrom.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxJunctionFrom.Size = new System.Drawing.Size(422, 23);
			this._cbxJunctionFrom.TabIndex = 20;
			// 
			// _cbxJunctionReachId
			// 
			this._cbxJunctionReachId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxJunctionReachId, 3);
			this._cbxJunctionReachId.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxJunctionReachId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxJunctionReachId.EmptyStringText = ">>> None Selected <<<";
			this._cbxJunctionReachId.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxJunctionReachId.FormattingEnabled = true;
			this._cbxJunctionReachId.Location = new System.Drawing.Point(101, 302);
			this._cbxJunctionReachId.Margin = new System.Windows.Forms.Padding(4);
			this._cbxJunctionReachId.Name = "_cbxJunctionReachId";
			this._cbxJunctionReachId.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxJunctionReachId.Size = new System.Drawing.Size(422, 23);
			this._cbxJunctionReachId.TabIndex = 18;
			// 
			// _cbxNodesYcoord
			// 
			this._cbxNodesYcoord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxNodesYcoord, 3);
			this._cbxNodesYcoord.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxNodesYcoord.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxNodesYcoord.EmptyStringText = ">>> None Selected <<<";
			this._cbxNodesYcoord.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNodesYcoord.FormattingEnabled = true;
			this._cbxNodesYcoord.Location = new System.Drawing.Point(101, 214);
			this._cbxNodesYcoord.Margin = new System.Windows.Forms.Padding(4);
			this._cbxNodesYcoord.Name = "_cbxNodesYcoord";
			this._cbxNodesYcoord.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNodesYcoord.Size = new System.Drawing.Size(422, 23);
			this._cbxNodesYcoord.TabIndex = 13;
			// 
			// _cbxNodesXcoord
			// 
			this._cbxNodesXcoord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxNodesXcoord, 3);
			this._cbxNodesXcoord.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxNodesXcoord.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxNodesXcoord.EmptyStringText = ">>> None Selected <<<";
			this._cbxNodesXcoord.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNodesXcoord.FormattingEnabled = true;
			this._cbxNodesXcoord.Location = new System.Drawing.Point(101, 183);
			this._cbxNodesXcoord.Margin = new System.Windows.Forms.Padding(4);
			this._cbxNodesXcoord.Name = "_cbxNodesXcoord";
			this._cbxNodesXcoord.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNodesXcoord.Size = new System.Drawing.Size(422, 23);
			this._cbxNodesXcoord.TabIndex = 11;
			// 
			// _cbxNodesNodeId
			// 
			this._cbxNodesNodeId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxNodesNodeId, 3);
			this._cbxNodesNodeId.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxNodesNodeId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxNodesNodeId.EmptyStringText = ">>> None Selected <<<";
			this._cbxNodesNodeId.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNodesNodeId.FormattingEnabled = true;
			this._cbxNodesNodeId.Location = new System.Drawing.Point(101, 152);
			this._cbxNodesNodeId.Margin = new System.Windows.Forms.Padding(4);
			this._cbxNodesNodeId.Name = "_cbxNodesNodeId";
			this._cbxNodesNodeId.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNodesNodeId.Size = new System.Drawing.Size(422, 23);
			this._cbxNodesNodeId.TabIndex = 9;
			// 
			// _cbxShapefileReachId
			// 
			this._cbxShapefileReachId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxShapefileReachId, 3);
			this._cbxShapefileReachId.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxShapefileReachId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxShapefileReachId.EmptyStringText = ">>> None Selected <<<";
			this._cbxShapefileReachId.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxShapefileReachId.FormattingEnabled = true;
			this._cbxShapefileReachId.Location = new System.Drawing.Point(101, 64);
			this._cbxShapefileReachId.Margin = new System.Windows.Forms.Padding(4);
			this._cbxShapefileReachId.Name = "_cbxShapefileReachId";
			this._cbxShapefileReachId.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxShapefileReachId.Size = new System.Drawing.Size(422, 23);
			this._cbxShapefileReachId.TabIndex = 4;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.HeaderText = "Property Name";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ImportStreamNetworkDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(656, 743);
			this.Controls.Add(this._tlp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "ImportStreamNetworkDialog";
			this.Text = "Set Import Sources and Destination Stream Network";
			this._tlp.ResumeLayout(false);
			this._tlp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgvProperties)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Backed by a read-only text box, so it changes only through the Browse button or this
		/// setter; a preset path enables its column selector in OnLoad only if the file exists.
		/// </summary>
		public string ShapefileFullName
		{
			get { return _tbxShapefile.Text; }
			set { _tbxShapefile.Text = value; }
		}

		/// <summary>
		/// An empty string here means no column was chosen, which ValidPropertySelection reports as
		/// unspecified; the same holds for the other column properties below.
		/// </summary>
		public string ShapefileReachId
		{
			get { return _cbxShapefileReachId.GetSelectionText(); }
		}

		public string NodesFileFullName
		{
			get { return _tbxNodesFile.Text; }
			set { _tbxNodesFile.Text = value; }
		}

		public string NodesNodeId
		{
			get { return _cbxNodesNodeId.GetSelectionText(); }
		}

		public string NodesXcoord
		{
			get { return _cbxNodesXcoord.GetSelectionText(); }
		}

		public string NodesYcoord
		{
			get { return _cbxNodesYcoord.GetSelectionText(); }
		}

		public string JunctionsFileFullName
		{
			get { return _tbxJunctionsFile.Text; }
			set { _tbxJunctionsFile.Text = value; }
		}

		public string JunctionsReachId
		{
			get { return _cbxJunctionReachId.GetSelectionText(); }
		}

		public string JunctionsFrom
		{
			get { return _cbxJunctionFrom.GetSelectionText(); }
		}

		public string JunctionsTo
		{
			get { return _cbxJunctionTo.GetSelectionText(); }
		}

		/// <summary>
		/// Rebuilt on each read by walking every grid row and keeping the names whose Use box is
		/// ticked. Rows start ticked when UpdatePropertiesDgv adds them, so by default every listed
		/// numeric column is selected.
		/// </summary>
		public List<string> SelectedProperties
		{
			get
			{
				List<string> list = new List<string>();
				for (int r = 0; r < _dgvProperties.Rows.Count; r++)
				{
					DataGridViewCheckBoxCell cbCell = _dgvProperties[_colUse.Index, r] as DataGridViewCheckBoxCell;
					DataGridViewTextBoxCell txtCell = _dgvProperties[_colName.Index, r] as DataGridViewTextBoxCell;
					bool isChecked = (bool)cbCell.Value;
					string name = (string)txtCell.Value;
					if (isChecked)
					{
						list.Add(name);
					}
				}
				return (list);
			}
		}

		/// <summary>
		/// Free text of the series combo, so it may name an existing series or a new one.
		/// </summary>
		public string SeriesName
		{
			get { return (_cbxSeries.Text); }
		}

		/// <summary>
		/// uint.MaxValue marks text that does not parse as an unsigned integer: "3" gives 3, while
		/// "", "-1" or "abc" give uint.MaxValue. ValidSeriesStep treats that value as no step, and
		/// _cbxStep_Validated blanks the box for it.
		/// </summary>
		public uint SeriesStep
		{
			get
			{
				uint step = uint.MaxValue;
				if (uint.TryParse(_cbxStep.Text, out uint temp)) step = temp;
				return (step);
			}
		}

		/// <summary>
		/// Holds the shapefile's bounding-rectangle X after a successful browse, or whatever the
		/// user typed.
		/// </summary>
		public double Xoffset
		{
			get { return (_nbxXoffset.Number); }
		}

		public double Yoffset
		{
			get { return (_nbxYoffset.Number); }
		}


		/// <summary>
		/// The manager is stored before InitializeComponent. Fixing MinimumSize to the designed
		/// size keeps the table from being squeezed below its layout.
		/// </summary>
		public ImportStreamNetworkDialog( WorkspaceManager wsm )
		{
			_wsm			= wsm;

			InitializeComponent();

			_nbxXoffset.Number = 0;
			_nbxYoffset.Number = 0;

			this.MinimumSize = this.Size;
		}

		/// <summary>
		/// Baseline for every validator: fails when there is no manager or its current workspace is
		/// invalid, and each other check is skipped when this fails.
		/// </summary>
		private MethodResult ValidWorkspace()
		{
			MethodResult result = new MethodResult( true );
			if ( ( _wsm == null ) || ( !_wsm.CurrentWorkspaceIsValid ) ) result.SetStatus( MethodResult.FailLevel.Error, "Invalid Workspace." );
			return ( result );
		}

		/// <summary>
		/// The path must be non-empty and exist, and a .dbf with the same base name must sit beside
		/// it, e.g. C:\data\rivers.shp needs C:\data\rivers.dbf.
		/// </summary>
		private MethodResult ValidShapefileFullName()
		{
			MethodResult result = ValidWorkspace();

			if ( result )
			{
				if ( string.IsNullOrEmpty( ShapefileFullName ) )
				{
					result.SetStatus( MethodResult.FailLevel.Error, "No Shapefile specified." );
				}
				else if ( !File.Exists( ShapefileFullName ) )
				{
					result.SetStatus( MethodResult.FailLevel.Error, string.Format( "Shapefile \"{0}\" does not exist.", ShapefileFullName ) );
				}
				else
				{
					string dbfFullName = Path.ChangeExtension( ShapefileFullName, ".dbf" );
					if ( !File.Exists( dbfFullName ) ) result.SetStatus( MethodResult.FailLevel.Error, string.Format( "Cannot find the paired .dbf file for Shapefile \"{0}\".", ShapefileFullName ) );
				}
			}
			return ( result );
		}

		private MethodResult ValidNodesFileFullName()
		{
			MethodResult result = ValidWorkspace();

			if ( result )
			{
				if ( string.IsNullOrEmpty( NodesFileFullName ) )
				{
					result.SetStatus( MethodResult.FailLevel.Error, "No Nodes Datafile specified." );
				}
				else if ( !File.Exists( NodesFileFullName ) )
				{
					result.SetStatus( MethodResult.FailLevel.Error, string.Format( "Nodes Datafile \"{0}\" does not exist.", NodesFileFullName ) );
				}
			}
			return ( result );
		}

		private MethodResult ValidJunctionsFileFullName()
		{
			MethodResult result = ValidWorkspace();

			if ( result )
			{
				if ( string.IsNullOrEmpty( JunctionsFileFullName ) )
				{
					result.SetStatus( MethodResult.FailLevel.Error, "No Relationships Datafile specified." );
				}
				else if ( !File.Exists( JunctionsFileFullName ) )
				{
					result.SetStatus( MethodResult.FailLevel.Error, string.Format( "Relationships Datafile \"{0}\" does not exist.", JunctionsFileFullName ) );
				}
			}
			return ( result );
		}

		/// <summary>
		/// Separates an empty grid (no .dbf, or no numeric columns in it) from a grid where the
		/// user unticked everything.
		/// </summary>
		private MethodResult ValidProperties()
		{
			MethodResult result = ValidWorkspace();

			if ( result )
			{
				if ( _dgvProperties.Rows.Count < 1 )
				{
					result.SetStatus( MethodResult.FailLevel.Error, "No property data available." );
				}
				else if ( SelectedProperties.Count < 1 )
				{
					result.SetStatus( MethodResult.FailLevel.Error, "No properties selected." );
				}
			}
			return ( result );
		}

		/// <summary>
		/// An existing series name passes as is, because the import adds a step to it; only a new
		/// name must satisfy IsValidNewName.
		/// </summary>
		private MethodResult ValidSeriesName()
		{
			MethodResult result = ValidWorkspace();
			if ( result )
			{
				if ( !_wsm.SNMgr.Contains( SeriesName ) ) result = _wsm.SNMgr.IsValidNewName( SeriesName );
			}
			return ( result );
		}

		/// <summary>
		/// The checks run in order: the parse sentinel first, then zero, then a step that an
		/// existing series already holds in its TimeSequence. A new series name skips the duplicate
		/// check.
		/// </summary>
		private MethodResult ValidSeriesStep()
		{
			MethodResult result = ValidWorkspace();

			if ( result )
			{
				if ( SeriesStep == uint.MaxValue )
				{
					result.SetStatus( MethodResult.FailLevel.Error, "No step number specified." );
				}
				else if ( SeriesStep == 0 )
				{
					result.SetStatus( MethodResult.FailLevel.Error, "Zero is not a valid step number." );
				}
				else if ( ( _wsm.SNMgr.Contains( SeriesName ) ) && ( _wsm.SNMgr[SeriesName].TimeSequence.ContainsKey( SeriesStep ) ) )
				{
					result.SetStatus( MethodResult.FailLevel.Error, string.Format( "Series \"{0}\" already contains step {1}.", SeriesName, SeriesStep ) );
				}
			}
			return ( result );
		}

		/// <summary>
		/// The prefix names the field in the error text; an empty selection is the only failure.
		/// </summary>
		private MethodResult ValidPropertySelection( string prefix, DropDownStringSelectorCtrl cbx )
		{
			MethodResult result = new MethodResult( true );
			if ( cbx.GetSelectionText() == "" )
			{
				string _err = string.Format( "{0} cannot be left unspecifed.", prefix );
				result.SetStatus( MethodResult.FailLevel.Error, _err );
			}
			return ( result );
		}
		
		/// <summary>
		/// Replaces the series list with the manager's current names; called once per load.
		/// </summary>
		private void InitializeCbxNames()
		{
			_cbxSeries.Items.Clear();
			_cbxSeries.Items.AddRange( _wsm.SNMgr.SeriesNames );
		}

		/// <summary>
		/// An existing series offers its current time steps and a new name offers only 1.
		/// BeginUpdate/EndUpdate keeps the list from redrawing for each added item.
		/// </summary>
		private void UpdateCbxSteps()
		{
			StreamNetworksManager mgr = _wsm.SNMgr;
			_cbxStep.BeginUpdate();

			_cbxStep.Items.Clear();
			if ( mgr.ContainsKey( SeriesName ) )
			{
				foreach ( uint step in mgr[SeriesName].TimeSteps ) _cbxStep.Items.Add( step );
			}
			else
			{
				_cbxStep.Items.Add( 1 );
			}
			_cbxStep.EndUpdate();
		}

		/// <summary>
		/// The grid is cleared first, so a missing .dbf leaves it empty. String-typed columns and
		/// OBJECTID are skipped, and each remaining column is added with Use ticked.
		/// </summary>
		private void UpdatePropertiesDgv( string dbfFullName )
		{
			_dgvProperties.Rows.Clear();

			if ( !File.Exists( dbfFullName ) ) return;
			List<KeyValuePair<string, System.Type>> properties = ShapeFileToNetwork.GetColumnInfo( dbfFullName );
			foreach ( KeyValuePair<string, System.Type> kvp in properties )
			{
				string key = kvp.Key;
				System.Type val = kvp.Value;
				bool chk = ( val == typeof( string ) ) || ( key == "OBJECTID" );
				if ( !chk )
				{
					object[] row = { true, key };
					_dgvProperties.Rows.Add( row );
				}
			}
		}

		/// <summary>
		/// Keeps the previous choice when the new file still has that column, otherwise clears it.
		/// E.g. a selector on "REACH_ID" keeps it if the new .dbf has REACH_ID and resets to "" if
		/// not.
		/// </summary>
		private void UpdatePropertiesSelector( DropDownStringSelectorCtrl cbx, string dbfFullName )
		{
			if ( cbx != null )
			{
				string oldSel = cbx.GetSelectionText();
				List<string> nameList = GetDbfPropertyNames( dbfFullName );

				cbx.InitSelectionItems( nameList, true );
				if ( nameList.Contains( oldSel ) )
				{
					cbx.SetSelection( oldSel, false );
				}
				else
				{
					cbx.SetSelection( "", false );
				}
			}
		}

		/// <summary>
		/// Applies the same filter as UpdatePropertiesDgv, so selectors list only non-string
		/// columns other than OBJECTID; a missing file yields an empty list.
		/// </summary>
		private List<string> GetDbfPropertyNames( string dbfFullName )
		{
			List<string>	list = new List<string>();

			if ( File.Exists( dbfFullName ) )
			{
				List<KeyValuePair<string, System.Type>> props = ShapeFileToNetwork.GetColumnInfo( dbfFullName );
				foreach ( KeyValuePair<string, System.Type> kvp in props )
				{
					string key = kvp.Key;
					System.Type val = kvp.Value;
					bool chk = ( val == typeof( string ) ) || ( key == "OBJECTID" );
					if ( !chk ) list.Add( key );
				}
			}
			return ( list );
		}

		/// <summary>
		/// Enables the offset boxes only for a non-empty path whose extension is .shp in any letter
		/// case.
		/// </summary>
		private void ToggleXyOffsetCtrlsState()
		{
			bool enable = ( this.ShapefileFullName != "" );
			enable = enable && ( Path.GetExtension( this.ShapefileFullName ).ToLower() == ".shp" );
			_nbxXoffset.Enabled = enable;
			_nbxYoffset.Enabled = enable;
		}

		private void ToggleShapefileRelatedCtrls( bool isActive )
		{
			_cbxShapefileReachId.Enabled = isActive;
		}

		private void ToggleNodesFileRelatedCtrls( bool isActive )
		{
			_cbxNodesNodeId.Enabled = isActive;
			_cbxNodesXcoord.Enabled = isActive;
			_cbxNodesYcoord.Enabled = isActive;
		}

		private void ToggleJuntionsFileRelatedCtrls( bool isActive )
		{
			_cbxJunctionReachId.Enabled = isActive;
			_cbxJunctionFrom.Enabled = isActive;
			_cbxJunctionTo.Enabled = isActive;
		}
		
		private void _cbxSeries_SelectedIndexChanged( object sender, EventArgs e )
		{
			UpdateCbxSteps();
		}

		/// <summary>
		/// For an existing series the step combo becomes editable so a new step can be typed; for a
		/// new name it is restricted to the offered items. The steps are refreshed after the style
		/// change.
		/// </summary>
		private void _cbxSeries_Validated( object sender, EventArgs e )
		{
			ComboBox cbxSeries = (ComboBox)sender;

			_cbxStep.DropDownStyle = ComboBoxStyle.DropDownList;
			if ( _wsm.SNMgr.Contains( cbxSeries.Text ) ) _cbxStep.DropDownStyle = ComboBoxStyle.DropDown;
			UpdateCbxSteps();
		}

		private void _cbxStep_SelectedIndexChanged( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// Blanks a step that does not parse, so the box never shows a value SeriesStep cannot use.
		/// </summary>
		private void _cbxStep_Validated( object sender, EventArgs e )
		{
			if ( this.SeriesStep == uint.MaxValue ) _cbxStep.Text = "";
		}

		/// <summary>
		/// Cancelling the file dialog leaves every field unchanged.
		/// </summary>
		private void _btnBrowseShape_Click( object sender, EventArgs e )
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Specify ESRI Shapefile Data Source";
			dlg.Filter = "Shapefiles (*.shp)|*.shp";
			if ( ( _wsm.CurrentWorkspaceIsValid ) && ( _wsm.CurrentWorkspace.AnalysisDir.Exists ) )
			{
				dlg.InitialDirectory = _wsm.CurrentWorkspace.AnalysisDir.FullName;
			}

			DialogResult drslt = dlg.ShowDialog();
			if ( drslt != DialogResult.OK ) return;

			this.ShapefileFullName = dlg.FileName;

			// Any failure reading the shapefile is swallowed and the offsets keep their previous
			// values; the .dbf-based refresh below still runs.
			try
			{
				EsriPolyLineShpFileReader sfReder = new EsriPolyLineShpFileReader( ShapefileFullName );
				_nbxXoffset.Number = sfReder.BoundingRectangleF.X;
				_nbxYoffset.Number = sfReder.BoundingRectangleF.Y;
			}
			catch { }

			// The grid and the reach-ID selector both read the .dbf paired with the chosen .shp.
			string dbfFullName = Path.ChangeExtension( dlg.FileName, ".dbf" );
			UpdatePropertiesDgv( dbfFullName );
			UpdatePropertiesSelector( _cbxShapefileReachId, dbfFullName );

			ToggleShapefileRelatedCtrls( File.Exists( this.ShapefileFullName ) );
		}

		/// <summary>
		/// Starts in the shapefile's folder when one exists, otherwise in the workspace analysis
		/// folder. All three node selectors are filled from the one chosen file.
		/// </summary>
		private void _btnBrowseNodes_Click( object sender, EventArgs e )
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Specify Nodes Database Source";
			dlg.Filter = "Database Files (*.dbf)|*.dbf";
			if ( _wsm.CurrentWorkspaceIsValid )
			{
				if ( File.Exists( ShapefileFullName ) )
				{
					dlg.InitialDirectory = Path.GetDirectoryName( ShapefileFullName );
				}
				else if ( _wsm.CurrentWorkspace.AnalysisDir.Exists )
				{
					dlg.InitialDirectory = _wsm.CurrentWorkspace.AnalysisDir.FullName;
				}
			}

			DialogResult drslt = dlg.ShowDialog();
			if ( drslt != DialogResult.OK ) return;

			NodesFileFullName = dlg.FileName;
		
			UpdatePropertiesSelector( _cbxNodesNodeId, NodesFileFullName );
			UpdatePropertiesSelector( _cbxNodesXcoord, NodesFileFullName );
			UpdatePropertiesSelector( _cbxNodesYcoord, NodesFileFullName );

			ToggleNodesFileRelatedCtrls( File.Exists( NodesFileFullName ) );
		}

		/// <summary>
		/// Same flow as the nodes browse, filling the reach-ID, From and To selectors from the
		/// relationships file.
		/// </summary>
		private void _btnBrowseJunctions_Click( object sender, EventArgs e )
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Specify Relationships Database Source";
			dlg.Filter = "Database Files (*.dbf)|*.dbf";

			if ( _wsm.CurrentWorkspaceIsValid )
			{
				if ( File.Exists( ShapefileFullName ) )
				{
					dlg.InitialDirectory = Path.GetDirectoryName( ShapefileFullName );
				}
				else if ( _wsm.CurrentWorkspace.AnalysisDir.Exists )
				{
					dlg.InitialDirectory = _wsm.CurrentWorkspace.AnalysisDir.FullName;
				}
			}

			DialogResult drslt = dlg.ShowDialog();
			if ( drslt != DialogResult.OK ) return;

			JunctionsFileFullName = dlg.FileName;

			UpdatePropertiesSelector( _cbxJunctionReachId, JunctionsFileFullName );
			UpdatePropertiesSelector( _cbxJunctionFrom, JunctionsFileFullName );
			UpdatePropertiesSelector( _cbxJunctionTo, JunctionsFileFullName );

			ToggleJuntionsFileRelatedCtrls( File.Exists( JunctionsFileFullName ) );
		}

		/// <summary>
		/// After the workspace check passes, every validator runs in turn with no early exit, each
		/// folded into isValid with AND. Success sets DialogResult.OK, which closes the modal form.
		/// Failure shows isValid.Text and keeps the form open for correction.
		/// </summary>
		private void _btnOK_Click( object sender, EventArgs e )
		{
			MethodResult isValid = ValidWorkspace();
			if ( isValid )
			{
				isValid.AND( ValidShapefileFullName() );
				isValid.AND( ValidPropertySelection( "Shapefile Reach ID", _cbxShapefileReachId ) );
				isValid.AND( ValidNodesFileFullName() );
				isValid.AND( ValidPropertySelection( "Nodes File Node ID", _cbxNodesNodeId ) );
				isValid.AND( ValidPropertySelection( "Nodes File X-coordinate", _cbxNodesXcoord ) );
				isValid.AND( ValidPropertySelection( "Nodes File Y-coordinate", _cbxNodesYcoord ) );
				isValid.AND( ValidJunctionsFileFullName() );
				isValid.AND( ValidPropertySelection( "Relationships File Reach ID", _cbxJunctionReachId ) );
				isValid.AND( ValidPropertySelection( "Relationships File From", _cbxJunctionFrom ) );
				isValid.AND( ValidPropertySelection( "Relationships File To", _cbxJunctionTo ) );
				isValid.AND( ValidProperties() );
				isValid.AND( ValidSeriesName() );
				isValid.AND( ValidSeriesStep() );
			}

			if ( isValid )
			{
				DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show( isValid.Text, "Cannot Import Stream Network", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void _btnCancel_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.Cancel;
		}


		/// <summary>
		/// Fills the series names and enables each column-selector group only if its preset file
		/// exists, before base.OnLoad raises the Load event.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			InitializeCbxNames();

			ToggleShapefileRelatedCtrls( File.Exists( this.ShapefileFullName ) );
			ToggleNodesFileRelatedCtrls( File.Exists( NodesFileFullName ) );
			ToggleJuntionsFileRelatedCtrls( File.Exists( JunctionsFileFullName ) );

			base.OnLoad( e );
		}


		#region Private Members

		private System.Windows.Forms.TableLayoutPanel _tlp;
		private System.Windows.Forms.Label _lblSeries;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.ComboBox _cbxStep;
		private System.Windows.Forms.Label _lblStep;
		private System.Windows.Forms.ComboBox _cbxSeries;
		private System.Windows.Forms.TextBox _tbxShapefile;
		private System.Windows.Forms.Label _lblXoffset;
		private NumDoubleBox _nbxXoffset;
		private System.Windows.Forms.Label _lblYoffset;
		private NumDoubleBox _nbxYoffset;
		private System.Windows.Forms.Label _lblShapefile;
		private System.Windows.Forms.Label _lblJunctionsFile;
		private System.Windows.Forms.TextBox _tbxJunctionsFile;
		private System.Windows.Forms.Button _btnBrowseShape;
		private System.Windows.Forms.Button _btnBrowseJunctions;
		private System.Windows.Forms.Label _lblNodesFile;
		private System.Windows.Forms.TextBox _tbxNodesFile;
		private System.Windows.Forms.Button _btnBrowseNodes;
		private System.Windows.Forms.DataGridView _dgvProperties;
		private System.Windows.Forms.Label _lblProperties;
		private System.Windows.Forms.DataGridViewCheckBoxColumn _colUse;
		private System.Windows.Forms.DataGridViewTextBoxColumn _colName;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.Label _lblShapefileReachId;
		private System.Windows.Forms.Label _lblNodesNodeId;
		private System.Windows.Forms.Label _lblNodesXcoord;
		private System.Windows.Forms.Label _lblNodesYcoord;
		private System.Windows.Forms.Label _lblJunctionReachId;
		private System.Windows.Forms.Label _lblJunctionFrom;
		private System.Windows.Forms.Label _lblJunctionTo;
		private DropDownStringSelectorCtrl _cbxJunctionTo;
		private DropDownStringSelectorCtrl _cbxJunctionFrom;
		private DropDownStringSelectorCtrl _cbxJunctionReachId;
		private DropDownStringSelectorCtrl _cbxNodesYcoord;
		private DropDownStringSelectorCtrl _cbxNodesXcoord;
		private DropDownStringSelectorCtrl _cbxNodesNodeId;
		private DropDownStringSelectorCtrl _cbxShapefileReachId;

		#endregion

		/// <summary>
		/// Supplies workspace validity, the analysis folder for file dialogs, and SNMgr, whose
		/// series and time steps drive the series and step combos and their validation.
		/// </summary>
		private WorkspaceManager _wsm;
	} // ...ImportStreamNetworkDialog
} // ...HexSimGUI
