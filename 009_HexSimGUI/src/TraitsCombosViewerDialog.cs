/*
 * A resizable tool window shows a population's traits as a checked list and, beside it, the
 * indexed combinations of the checked traits. SetDataSource copies the trait names into both the
 * available and selected lists, so every trait starts checked, then fills the list and the
 * combinations text. Any selection change rebuilds _selectedTraits from the checked items and
 * regenerates the text.
 */
using System;
using System.Windows.Forms;
using HexSimGUIUtils;
using HexSimDomain;
using System.Collections.Generic;

namespace HexSimGUI
{
    public class TraitsCombosViewerDialog : Form
    {
        private PopParameters _pop;
        public Traits _traits;
        public List<string> _availableTraits;
        public List<string> _selectedTraits;

        /// <summary>
        /// The designer size becomes the minimum, so the window can grow but not shrink below its
        /// layout.
        /// </summary>
        public TraitsCombosViewerDialog()
        {
            InitializeComponent();
            _availableTraits = new List<string>();
            _selectedTraits = new List<string>();
            MinimumSize = this.Size;
        }

        /// <summary>
        /// With a null pop both lists stay empty and the population box and _traits keep any
        /// earlier values.
        /// </summary>
        public void SetDataSource(PopParameters pop)
        {
            _pop = pop;
            _availableTraits.Clear();
            _selectedTraits.Clear();

            if (_pop != null)
            {
                _tbxPopulation.Text = _pop.Name;
                _traits = _pop.TraitsData;
                _availableTraits.AddRange(_traits.TraitNames);
                _selectedTraits.AddRange(_traits.TraitNames);
            }

            UpdateTraitsSelector();
            UpdateTraitCombinations();
        }

        /// <summary>
        /// The handler is detached while items are added with their checked state, so filling the
        /// list does not trigger a recompute per item.
        /// </summary>
        public void UpdateTraitsSelector()
        {
            _ckbTraits.SelectedIndexChanged -= new EventHandler(_ckbTraits_SelectedIndexChanged);
            _ckbTraits.Items.Clear();

            if (_availableTraits != null)
            {
                foreach (string s in _availableTraits)
                    _ckbTraits.Items.Add(s, _selectedTraits.Contains(s));
            }
            _ckbTraits.SelectedIndexChanged += new EventHandler(_ckbTraits_SelectedIndexChanged);
        }

        public void UpdateTraitCombinations()
        {
            _rbxCombos.Text = "";
            List<string> lines = (_traits != null ? _traits.GetTraitCombinations(_selectedTraits) : new List<string>());
            int lineCountLength = lines.Count.ToString().Length;
            string format = "{0," + lineCountLength.ToString() + "} :  {1}";
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i] = String.Format(format, i, lines[i]);
            }
            _rbxCombos.Lines = lines.ToArray();
        }



        /// <summary>
        /// The selection is rebuilt in the list's checked order, which is the order passed to
        /// GetTraitCombinations.
        /// </summary>
        private void _ckbTraits_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedTraits.Clear();
            foreach (string s in _ckbTraits.CheckedItems)
                _selectedTraits.Add(s);

            UpdateTraitCombinations();
            
        }
        /// <summary>
        /// A double-click runs the same refresh as a selection change.
        /// </summary>
        private void _ckbTraits_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _ckbTraits_SelectedIndexChanged(sender, e);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraitsCombosViewerDialog));
            this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._tbxPopulation = new System.Windows.Forms.TextBox();
            this._spl = new System.Windows.Forms.SplitContainer();
            this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
            this._lblTraits = new System.Windows.Forms.Label();
            this._ckbTraits = new HexSimGUIUtils.RestrictedCheckedListBox();
            this._tlpCombos = new System.Windows.Forms.TableLayoutPanel();
            this._lblCombos = new System.Windows.Forms.Label();
            this._rbxCombos = new System.Windows.Forms.RichTextBox();
            this._tlpMain.SuspendLayout();
            this._spl.Panel1.SuspendLayout();
            this._spl.Panel2.SuspendLayout();
            this._spl.SuspendLayout();
            this._tlpTraits.SuspendLayout();
            this._tlpCombos.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 2;
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Controls.Add(this._lblPopulation, 0, 1);
            this._tlpMain.Controls.Add(this._tbxPopulation, 1, 1);
            this._tlpMain.Controls.Add(this._spl, 0, 3);
            this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpMain.Location = new System.Drawing.Point(0, 0);
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 4;
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Size = new System.Drawing.Size(392, 274);
            this._tlpMain.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 14);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 0;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxPopulation
            // 
            this._tbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxPopulation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._tbxPopulation.Location = new System.Drawing.Point(66, 11);
            this._tbxPopulation.Name = "_tbxPopulation";
            this._tbxPopulation.ReadOnly = true;
            this._tbxPopulation.Size = new System.Drawing.Size(323, 20);
            this._tbxPopulation.TabIndex = 1;
            this._tbxPopulation.TabStop = false;
            // 
            // _spl
            // 
            this._tlpMain.SetColumnSpan(this._spl, 2);
            this._spl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spl.Location = new System.Drawing.Point(0, 42);
            this._spl.Margin = new System.Windows.Forms.Padding(0);
            this._spl.Name = "_spl";
            // 
            // _spl.Panel1
            // 
            this._spl.Panel1.Controls.Add(this._tlpTraits);
            // 
            // _spl.Panel2
            // 
            this._spl.Panel2.Controls.Add(this._tlpCombos);
            this._spl.Size = new System.Drawing.Size(392, 232);
            this._spl.SplitterDistance = 130;
            this._spl.TabIndex = 2;
            // 
            // _tlpTraits
            // 
            this._tlpTraits.ColumnCount = 1;
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Controls.Add(this._lblTraits, 0, 0);
            this._tlpTraits.Controls.Add(this._ckbTraits, 0, 1);
            this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpTraits.Location = new System.Drawing.Point(0, 0);
            this._tlpTraits.Name = "_tlpTraits";
            this._tlpTraits.RowCount = 2;
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Size = new System.Drawing.Size(130, 232);
            this._tlpTraits.TabIndex = 0;
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraits.AutoSize = true;
            this._lblTraits.Location = new System.Drawing.Point(3, 0);
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Size = new System.Drawing.Size(33, 13);
            this._lblTraits.TabIndex = 0;
            this._lblTraits.Text = "Traits";
            // 
            // _ckbTraits
            // 
            this._ckbTraits.CheckOnClick = true;
            this._ckbTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ckbTraits.FormattingEnabled = true;
            this._ckbTraits.IntegralHeight = false;
            this._ckbTraits.Location = new System.Drawing.Point(3, 16);
            this._ckbTraits.Name = "_ckbTraits";
            this._ckbTraits.Size = new System.Drawing.Size(124, 213);
            this._ckbTraits.TabIndex = 0;
            this._ckbTraits.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._ckbTraits_MouseDoubleClick);
            this._ckbTraits.SelectedIndexChanged += new System.EventHandler(this._ckbTraits_SelectedIndexChanged);
            // 
            // _tlpCombos
            // 
            this._tlpCombos.ColumnCount = 1;
            this._tlpCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Controls.Add(this._lblCombos, 0, 0);
            this._tlpCombos.Controls.Add(this._rbxCombos, 0, 1);
            this._tlpCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpCombos.Location = new System.Drawing.Point(0, 0);
            this._tlpCombos.Name = "_tlpCombos";
            this._tlpCombos.RowCount = 2;
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Size = new System.Drawing.Size(258, 232);
            this._tlpCombos.TabIndex = 0;
            // 
            // _lblCombos
            // 
            this._lblCombos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCombos.AutoSize = true;
            this._lblCombos.Location = new System.Drawing.Point(3, 0);
            this._lblCombos.Name = "_lblCombos";
            this._lblCombos.Size = new System.Drawing.Size(135, 13);
            this._lblCombos.TabIndex = 0;
            this._lblCombos.Text = "Indexed Trait Combinations";
            // 
            // _rbxCombos
            // 
            this._rbxCombos.BackColor = System.Drawing.SystemColors.Window;
            this._rbxCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rbxCombos.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rbxCombos.Location = new System.Drawing.Point(3, 16);
            this._rbxCombos.Name = "_rbxCombos";
            this._rbxCombos.ReadOnly = true;
            this._rbxCombos.Size = new System.Drawing.Size(252, 213);
            this._rbxCombos.TabIndex = 0;
            this._rbxCombos.Text = "";
            this._rbxCombos.WordWrap = false;
            // 
            // TraitsCombosViewerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 274);
            this.Controls.Add(this._tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TraitsCombosViewerDialog";
            this.Text = "Traits and Combinations";
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            this._spl.Panel1.ResumeLayout(false);
            this._spl.Panel2.ResumeLayout(false);
            this._spl.ResumeLayout(false);
            this._tlpTraits.ResumeLayout(false);
            this._tlpTraits.PerformLayout();
            this._tlpCombos.ResumeLayout(false);
            this._tlpCombos.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlpMain;
        private System.Windows.Forms.Label _lblPopulation;
        private System.Windows.Forms.TextBox _tbxPopulation;
        private System.Windows.Forms.SplitContainer _spl;
        private System.Windows.Forms.TableLayoutPanel _tlpTraits;
        private System.Windows.Forms.Label _lblTraits;
        private System.Windows.Forms.TableLayoutPanel _tlpCombos;
        private System.Windows.Forms.Label _lblCombos;
        private HexSimGUIUtils.RestrictedCheckedListBox _ckbTraits;
        private System.Windows.Forms.RichTextBox _rbxCombos;
    }
}
