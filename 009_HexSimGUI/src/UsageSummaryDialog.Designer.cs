namespace HexSimGUI
{
    partial class UsageSummaryDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsageSummaryDialog));
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabHexMaps = new System.Windows.Forms.TabPage();
            this._dgvHexMaps = new System.Windows.Forms.DataGridView();
            this._tabBarriers = new System.Windows.Forms.TabPage();
            this._dgvBarriers = new System.Windows.Forms.DataGridView();
            this._tabTraits = new System.Windows.Forms.TabPage();
            this._dgvTraits = new System.Windows.Forms.DataGridView();
            this._tabAccumulators = new System.Windows.Forms.TabPage();
            this._dgvAccumulators = new System.Windows.Forms.DataGridView();
            this._tabAffinities = new System.Windows.Forms.TabPage();
            this._dgvAffinities = new System.Windows.Forms.DataGridView();
            this._tabGenetics = new System.Windows.Forms.TabPage();
            this._dgvGenetics = new System.Windows.Forms.DataGridView();
            this._tabCtrl.SuspendLayout();
            this._tabHexMaps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvHexMaps)).BeginInit();
            this._tabBarriers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvBarriers)).BeginInit();
            this._tabTraits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvTraits)).BeginInit();
            this._tabAccumulators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvAccumulators)).BeginInit();
            this._tabAffinities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvAffinities)).BeginInit();
            this._tabGenetics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvGenetics)).BeginInit();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabHexMaps);
            this._tabCtrl.Controls.Add(this._tabBarriers);
            this._tabCtrl.Controls.Add(this._tabTraits);
            this._tabCtrl.Controls.Add(this._tabAccumulators);
            this._tabCtrl.Controls.Add(this._tabAffinities);
            this._tabCtrl.Controls.Add(this._tabGenetics);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(492, 366);
            this._tabCtrl.TabIndex = 0;
            // 
            // _tabHexMaps
            // 
            this._tabHexMaps.Controls.Add(this._dgvHexMaps);
            this._tabHexMaps.Location = new System.Drawing.Point(4, 22);
            this._tabHexMaps.Name = "_tabHexMaps";
            this._tabHexMaps.Size = new System.Drawing.Size(484, 340);
            this._tabHexMaps.TabIndex = 0;
            this._tabHexMaps.Text = "Spatial Data";
            this._tabHexMaps.UseVisualStyleBackColor = true;
            // 
            // _dgvHexMaps
            // 
            this._dgvHexMaps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvHexMaps.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvHexMaps.Location = new System.Drawing.Point(0, 0);
            this._dgvHexMaps.Name = "_dgvHexMaps";
            this._dgvHexMaps.Size = new System.Drawing.Size(484, 340);
            this._dgvHexMaps.TabIndex = 0;
            // 
            // _tabBarriers
            // 
            this._tabBarriers.Controls.Add(this._dgvBarriers);
            this._tabBarriers.Location = new System.Drawing.Point(4, 22);
            this._tabBarriers.Name = "_tabBarriers";
            this._tabBarriers.Size = new System.Drawing.Size(484, 340);
            this._tabBarriers.TabIndex = 3;
            this._tabBarriers.Text = "Barriers";
            this._tabBarriers.UseVisualStyleBackColor = true;
            // 
            // _dgvBarriers
            // 
            this._dgvBarriers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvBarriers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvBarriers.Location = new System.Drawing.Point(0, 0);
            this._dgvBarriers.Name = "_dgvBarriers";
            this._dgvBarriers.Size = new System.Drawing.Size(484, 340);
            this._dgvBarriers.TabIndex = 1;
            // 
            // _tabTraits
            // 
            this._tabTraits.Controls.Add(this._dgvTraits);
            this._tabTraits.Location = new System.Drawing.Point(4, 22);
            this._tabTraits.Name = "_tabTraits";
            this._tabTraits.Size = new System.Drawing.Size(484, 340);
            this._tabTraits.TabIndex = 1;
            this._tabTraits.Text = "Traits";
            this._tabTraits.UseVisualStyleBackColor = true;
            // 
            // _dgvTraits
            // 
            this._dgvTraits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvTraits.Location = new System.Drawing.Point(0, 0);
            this._dgvTraits.Name = "_dgvTraits";
            this._dgvTraits.Size = new System.Drawing.Size(484, 340);
            this._dgvTraits.TabIndex = 0;
            // 
            // _tabAccumulators
            // 
            this._tabAccumulators.Controls.Add(this._dgvAccumulators);
            this._tabAccumulators.Location = new System.Drawing.Point(4, 22);
            this._tabAccumulators.Name = "_tabAccumulators";
            this._tabAccumulators.Size = new System.Drawing.Size(484, 340);
            this._tabAccumulators.TabIndex = 2;
            this._tabAccumulators.Text = "Accumulators";
            this._tabAccumulators.UseVisualStyleBackColor = true;
            // 
            // _dgvAccumulators
            // 
            this._dgvAccumulators.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvAccumulators.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvAccumulators.Location = new System.Drawing.Point(0, 0);
            this._dgvAccumulators.Name = "_dgvAccumulators";
            this._dgvAccumulators.Size = new System.Drawing.Size(484, 340);
            this._dgvAccumulators.TabIndex = 0;
            // 
            // _tabAffinities
            // 
            this._tabAffinities.Controls.Add(this._dgvAffinities);
            this._tabAffinities.Location = new System.Drawing.Point(4, 22);
            this._tabAffinities.Name = "_tabAffinities";
            this._tabAffinities.Size = new System.Drawing.Size(484, 340);
            this._tabAffinities.TabIndex = 4;
            this._tabAffinities.Text = "Affinities";
            this._tabAffinities.UseVisualStyleBackColor = true;
            // 
            // _dgvAffinities
            // 
            this._dgvAffinities.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvAffinities.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvAffinities.Location = new System.Drawing.Point(0, 0);
            this._dgvAffinities.Name = "_dgvAffinities";
            this._dgvAffinities.Size = new System.Drawing.Size(484, 340);
            this._dgvAffinities.TabIndex = 1;
            // 
            // _tabGenetics
            // 
            this._tabGenetics.Controls.Add(this._dgvGenetics);
            this._tabGenetics.Location = new System.Drawing.Point(4, 22);
            this._tabGenetics.Name = "_tabGenetics";
            this._tabGenetics.Size = new System.Drawing.Size(484, 340);
            this._tabGenetics.TabIndex = 5;
            this._tabGenetics.Text = "Genetics";
            this._tabGenetics.UseVisualStyleBackColor = true;
            // 
            // _dgvGenetics
            // 
            this._dgvGenetics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvGenetics.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvGenetics.Location = new System.Drawing.Point(0, 0);
            this._dgvGenetics.Name = "_dgvGenetics";
            this._dgvGenetics.Size = new System.Drawing.Size(484, 340);
            this._dgvGenetics.TabIndex = 2;
            // 
            // UsageSummaryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 366);
            this.Controls.Add(this._tabCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UsageSummaryDialog";
            this.ShowInTaskbar = false;
            this.Text = BASE_TITLE;
            this._tabCtrl.ResumeLayout(false);
            this._tabHexMaps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvHexMaps)).EndInit();
            this._tabBarriers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvBarriers)).EndInit();
            this._tabTraits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvTraits)).EndInit();
            this._tabAccumulators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvAccumulators)).EndInit();
            this._tabAffinities.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvAffinities)).EndInit();
            this._tabGenetics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvGenetics)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage _tabHexMaps;
        private System.Windows.Forms.TabPage _tabTraits;
        private System.Windows.Forms.TabPage _tabAccumulators;
        private System.Windows.Forms.DataGridView _dgvHexMaps;
        private System.Windows.Forms.DataGridView _dgvTraits;
        private System.Windows.Forms.DataGridView _dgvAccumulators;
        private System.Windows.Forms.TabPage _tabBarriers;
        private System.Windows.Forms.DataGridView _dgvBarriers;
        private System.Windows.Forms.TabPage _tabAffinities;
        private System.Windows.Forms.DataGridView _dgvAffinities;
        private System.Windows.Forms.TabPage _tabGenetics;
        private System.Windows.Forms.DataGridView _dgvGenetics;
    }
}
