namespace HexSimGUIUtils
{
    partial class NumDoubleCompassBox
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblNorth = new System.Windows.Forms.Label();
            this._lblWest = new System.Windows.Forms.Label();
            this._lblEast = new System.Windows.Forms.Label();
            this._lblSouth = new System.Windows.Forms.Label();
            this._nbxNorth = new HexSimGUIUtils.NumDoubleBox();
            this._nbxSouth = new HexSimGUIUtils.NumDoubleBox();
            this._nbxWest = new HexSimGUIUtils.NumDoubleBox();
            this._nbxEast = new HexSimGUIUtils.NumDoubleBox();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 5;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this._tlp.Controls.Add(this._lblNorth, 2, 0);
            this._tlp.Controls.Add(this._lblSouth, 2, 4);
            this._tlp.Controls.Add(this._nbxNorth, 1, 1);
            this._tlp.Controls.Add(this._nbxSouth, 1, 3);
            this._tlp.Controls.Add(this._lblWest, 0, 1);
            this._tlp.Controls.Add(this._lblEast, 4, 1);
            this._tlp.Controls.Add(this._nbxWest, 0, 2);
            this._tlp.Controls.Add(this._nbxEast, 3, 2);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 5;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.Size = new System.Drawing.Size(250, 124);
            this._tlp.TabIndex = 0;
            // 
            // _lblNorth
            // 
            this._lblNorth.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._lblNorth.AutoSize = true;
            this._lblNorth.Location = new System.Drawing.Point(107, 10);
            this._lblNorth.Name = "_lblNorth";
            this._lblNorth.Size = new System.Drawing.Size(33, 13);
            this._lblNorth.TabIndex = 0;
            this._lblNorth.Text = "North";
            // 
            // _lblWest
            // 
            this._lblWest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblWest.AutoSize = true;
            this._lblWest.Location = new System.Drawing.Point(3, 36);
            this._lblWest.Name = "_lblWest";
            this._lblWest.Size = new System.Drawing.Size(32, 13);
            this._lblWest.TabIndex = 1;
            this._lblWest.Text = "West";
            // 
            // _lblEast
            // 
            this._lblEast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._lblEast.AutoSize = true;
            this._lblEast.Location = new System.Drawing.Point(219, 36);
            this._lblEast.Name = "_lblEast";
            this._lblEast.Size = new System.Drawing.Size(28, 13);
            this._lblEast.TabIndex = 2;
            this._lblEast.Text = "East";
            // 
            // _lblSouth
            // 
            this._lblSouth.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._lblSouth.AutoSize = true;
            this._lblSouth.Location = new System.Drawing.Point(106, 101);
            this._lblSouth.Name = "_lblSouth";
            this._lblSouth.Size = new System.Drawing.Size(35, 13);
            this._lblSouth.TabIndex = 3;
            this._lblSouth.Text = "South";
            // 
            // _nbxNorth
            // 
            this._nbxNorth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxNorth.AutoFormat = false;
            this._tlp.SetColumnSpan(this._nbxNorth, 3);
            this._nbxNorth.Decimals = 4;
            this._nbxNorth.Location = new System.Drawing.Point(65, 26);
            this._nbxNorth.Name = "_nbxNorth";
            this._nbxNorth.Number = 0D;
            this._nbxNorth.Size = new System.Drawing.Size(117, 20);
            this._nbxNorth.TabIndex = 4;
            this._nbxNorth.Text = "0.0000";
            this._nbxNorth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _nbxSouth
            // 
            this._nbxSouth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxSouth.AutoFormat = false;
            this._tlp.SetColumnSpan(this._nbxSouth, 3);
            this._nbxSouth.Decimals = 4;
            this._nbxSouth.Location = new System.Drawing.Point(65, 78);
            this._nbxSouth.Name = "_nbxSouth";
            this._nbxSouth.Number = 0D;
            this._nbxSouth.Size = new System.Drawing.Size(117, 20);
            this._nbxSouth.TabIndex = 5;
            this._nbxSouth.Text = "0.0000";
            this._nbxSouth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _nbxWest
            // 
            this._nbxWest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxWest.AutoFormat = false;
            this._tlp.SetColumnSpan(this._nbxWest, 2);
            this._nbxWest.Decimals = 4;
            this._nbxWest.Location = new System.Drawing.Point(3, 52);
            this._nbxWest.Name = "_nbxWest";
            this._nbxWest.Number = 0D;
            this._nbxWest.Size = new System.Drawing.Size(97, 20);
            this._nbxWest.TabIndex = 6;
            this._nbxWest.Text = "0.0000";
            this._nbxWest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _nbxEast
            // 
            this._nbxEast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxEast.AutoFormat = false;
            this._tlp.SetColumnSpan(this._nbxEast, 2);
            this._nbxEast.Decimals = 4;
            this._nbxEast.Location = new System.Drawing.Point(147, 52);
            this._nbxEast.Name = "_nbxEast";
            this._nbxEast.Number = 0D;
            this._nbxEast.Size = new System.Drawing.Size(100, 20);
            this._nbxEast.TabIndex = 7;
            this._nbxEast.Text = "0.0000";
            this._nbxEast.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // NumDoubleCompassBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "NumDoubleCompassBox";
            this.Size = new System.Drawing.Size(250, 124);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblNorth;
        private System.Windows.Forms.Label _lblWest;
        private System.Windows.Forms.Label _lblEast;
        private System.Windows.Forms.Label _lblSouth;
        private NumDoubleBox _nbxNorth;
        private NumDoubleBox _nbxSouth;
        private NumDoubleBox _nbxWest;
        private NumDoubleBox _nbxEast;
    }
}
