namespace HexSimGUIUtils {
    using System.ComponentModel;
    
    partial class ForcedTraitValueCtrl {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._dgv = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize) (this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeColumns = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._dgv.Location = new System.Drawing.Point(0, 0);
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(250, 150);
            this._dgv.TabIndex = 0;
            this._dgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValueChanged);
            this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            this._dgv.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this._dgv_EditingControlShowing);
            this._dgv.CurrentCellDirtyStateChanged += new System.EventHandler(this._dgv_CurrentCellDirtyStateChanged);
            this._dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(_dgv_DataError);
            // 
            // ForcedTraitValueCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._dgv);
            this.Name = "ForcedTraitValueCtrl";
            this.Size = new System.Drawing.Size(250, 150);
            ((System.ComponentModel.ISupportInitialize) (this._dgv)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView _dgv;

    }
}
