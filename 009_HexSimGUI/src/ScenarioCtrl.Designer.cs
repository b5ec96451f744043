using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;

using HexSimDomain;
using SpatialGraphics;
using HexSimGUIUtils;

namespace HexSimGUI
{
	public partial class ScenarioCtrl : UserControl, IHaveBaseForm
	{
        #region Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._spl1 = new System.Windows.Forms.SplitContainer();
            this._tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this._gbxSimParameters = new System.Windows.Forms.GroupBox();
            this._simParCtrl = new HexSimGUI.SimParametersCtrl();
            this._spl2 = new System.Windows.Forms.SplitContainer();
            this._gbxPopulationList = new System.Windows.Forms.GroupBox();
            this._ppmCtrl = new HexSimGUI.PopParametersMgrCtrl();
            this._gbxSpatialData = new System.Windows.Forms.GroupBox();
            this._sdCtrl = new HexSimGUI.SimSpatialDataTreeView();
            this._gbxEvents = new System.Windows.Forms.GroupBox();
            this._esCtrl = new HexSimGUI.EventSequenceCtrl();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._spl1.Panel1.SuspendLayout();
            this._spl1.Panel2.SuspendLayout();
            this._spl1.SuspendLayout();
            this._tlp1.SuspendLayout();
            this._gbxSimParameters.SuspendLayout();
            this._spl2.Panel1.SuspendLayout();
            this._spl2.Panel2.SuspendLayout();
            this._spl2.SuspendLayout();
            this._gbxPopulationList.SuspendLayout();
            this._gbxSpatialData.SuspendLayout();
            this._gbxEvents.SuspendLayout();
            this.SuspendLayout();
            // 
            // _spl1
            // 
            this._spl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spl1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._spl1.Location = new System.Drawing.Point(0, 0);
            this._spl1.Name = "_spl1";
            // 
            // _spl1.Panel1
            // 
            this._spl1.Panel1.Controls.Add(this._tlp1);
            // 
            // _spl1.Panel2
            // 
            this._spl1.Panel2.Controls.Add(this._gbxEvents);
            this._spl1.Size = new System.Drawing.Size(500, 400);
            this._spl1.SplitterDistance = 280;
            this._spl1.TabIndex = 0;
            // 
            // _tlp1
            // 
            this._tlp1.ColumnCount = 1;
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp1.Controls.Add(this._gbxSimParameters, 0, 0);
            this._tlp1.Controls.Add(this._spl2, 0, 1);
            this._tlp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp1.Location = new System.Drawing.Point(0, 0);
            this._tlp1.Name = "_tlp1";
            this._tlp1.RowCount = 2;
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp1.Size = new System.Drawing.Size(280, 400);
            this._tlp1.TabIndex = 2;
            // 
            // _gbxSimParameters
            // 
            this._gbxSimParameters.Controls.Add(this._simParCtrl);
            this._gbxSimParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbxSimParameters.Location = new System.Drawing.Point(3, 3);
            this._gbxSimParameters.Name = "_gbxSimParameters";
            this._gbxSimParameters.Size = new System.Drawing.Size(274, 96);
            this._gbxSimParameters.TabIndex = 0;
            this._gbxSimParameters.TabStop = false;
            this._gbxSimParameters.Text = "Simulation Parameters";
            // 
            // _simParCtrl
            // 
            this._simParCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._simParCtrl.Location = new System.Drawing.Point(3, 16);
            this._simParCtrl.Name = "_simParCtrl";
            this._simParCtrl.Size = new System.Drawing.Size(268, 77);
            this._simParCtrl.TabIndex = 0;
            // 
            // _spl2
            // 
            this._spl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spl2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._spl2.Location = new System.Drawing.Point(3, 105);
            this._spl2.Name = "_spl2";
            this._spl2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _spl2.Panel1
            // 
            this._spl2.Panel1.Controls.Add(this._gbxPopulationList);
            // 
            // _spl2.Panel2
            // 
            this._spl2.Panel2.Controls.Add(this._gbxSpatialData);
            this._spl2.Size = new System.Drawing.Size(274, 292);
            this._spl2.SplitterDistance = 106;
            this._spl2.TabIndex = 1;
            // 
            // _gbxPopulationList
            // 
            this._gbxPopulationList.Controls.Add(this._ppmCtrl);
            this._gbxPopulationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbxPopulationList.Location = new System.Drawing.Point(0, 0);
            this._gbxPopulationList.Name = "_gbxPopulationList";
            this._gbxPopulationList.Size = new System.Drawing.Size(274, 106);
            this._gbxPopulationList.TabIndex = 1;
            this._gbxPopulationList.TabStop = false;
            this._gbxPopulationList.Text = "Populations";
            // 
            // _ppmCtrl
            // 
            this._ppmCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ppmCtrl.Location = new System.Drawing.Point(3, 16);
            this._ppmCtrl.Name = "_ppmCtrl";
            this._ppmCtrl.Size = new System.Drawing.Size(268, 87);
            this._ppmCtrl.TabIndex = 0;
            // 
            // _gbxSpatialData
            // 
            this._gbxSpatialData.Controls.Add(this._sdCtrl);
            this._gbxSpatialData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbxSpatialData.Location = new System.Drawing.Point(0, 0);
            this._gbxSpatialData.Name = "_gbxSpatialData";
            this._gbxSpatialData.Size = new System.Drawing.Size(274, 182);
            this._gbxSpatialData.TabIndex = 1;
            this._gbxSpatialData.TabStop = false;
            this._gbxSpatialData.Text = "Spatial Data";
            // 
            // _sdCtrl
            // 
            this._sdCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sdCtrl.ImageIndex = 0;
            this._sdCtrl.Location = new System.Drawing.Point(3, 16);
            this._sdCtrl.Name = "_sdCtrl";
            this._sdCtrl.SelectedImageIndex = 0;
            this._sdCtrl.Size = new System.Drawing.Size(268, 163);
            this._sdCtrl.TabIndex = 0;
            this._sdCtrl.TheScenario = null;
            // 
            // _gbxEvents
            // 
            this._gbxEvents.Controls.Add(this._esCtrl);
            this._gbxEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbxEvents.Location = new System.Drawing.Point(0, 0);
            this._gbxEvents.Name = "_gbxEvents";
            this._gbxEvents.Size = new System.Drawing.Size(216, 400);
            this._gbxEvents.TabIndex = 1;
            this._gbxEvents.TabStop = false;
            this._gbxEvents.Text = "Event Sequence";
            // 
            // _esCtrl
            // 
            this._esCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._esCtrl.Location = new System.Drawing.Point(3, 16);
            this._esCtrl.Name = "_esCtrl";
            this._esCtrl.Size = new System.Drawing.Size(210, 381);
            this._esCtrl.TabIndex = 0;
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            // 
            // ScenarioCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._spl1);
            this.Name = "ScenarioCtrl";
            this.Size = new System.Drawing.Size(500, 400);
            this._spl1.Panel1.ResumeLayout(false);
            this._spl1.Panel2.ResumeLayout(false);
            this._spl1.ResumeLayout(false);
            this._tlp1.ResumeLayout(false);
            this._gbxSimParameters.ResumeLayout(false);
            this._spl2.Panel1.ResumeLayout(false);
            this._spl2.Panel2.ResumeLayout(false);
            this._spl2.ResumeLayout(false);
            this._gbxPopulationList.ResumeLayout(false);
            this._gbxSpatialData.ResumeLayout(false);
            this._gbxEvents.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer _spl1;
		private System.Windows.Forms.GroupBox _gbxSimParameters;
		private System.Windows.Forms.SplitContainer _spl2;
		private System.Windows.Forms.GroupBox _gbxPopulationList;
		private HexSimGUI.PopParametersMgrCtrl _ppmCtrl;
		private System.Windows.Forms.GroupBox _gbxSpatialData;
		private HexSimGUI.SimSpatialDataTreeView _sdCtrl;
		private GroupBox _gbxEvents;
        private HexSimGUI.EventSequenceCtrl _esCtrl;
        private HexSimGUI.ValidationToolTip _vtt;
		private HexSimGUI.SimParametersCtrl _simParCtrl;
		private TableLayoutPanel _tlp1;
		#endregion
	}
}
