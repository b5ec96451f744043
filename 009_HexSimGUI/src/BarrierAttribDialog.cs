/*
 * Edits two pairs of probabilities, mortality and deflection, for a category and its companion
 * category, plus a free-text label. Each number box's validation handler passes its value to a
 * range-checked property and then calls UpdateDisplayedCtrls. That method writes every stored
 * value back into the controls and recomputes each transmission as one minus the pair's sum. A
 * negative transmission is flagged on a hover tooltip and stops the Accept button from closing the
 * form. The caller sets the properties before the form loads, and OnLoad copies them into the
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
    /// <summary>
    /// This is a general-purpose attribute editing form for barriers or for world edges.
    /// </summary>
    public class BarrierAttribDialog : Form
    {
        #region Fields and member accessors
        
        /// <summary>
        /// Kept apart from the text box; it is copied into the box on each refresh and copied back
        /// only when the box validates.
        /// </summary>
        private string _label;

        /// <summary>
        /// Backing values for the primary category. They keep their last accepted value, because
        /// the setters drop anything outside [0,1].
        /// </summary>
        private float _mortality;                                       
        private float _deflection;

        /// <summary>
        /// Backing values for the companion category, with the same [0,1] rule as the primary pair.
        /// </summary>
        private float _mortality2;
        private float _deflection2;

        private System.ComponentModel.IContainer components;
        
        private Label _lblMortality;
        private Label _lblTransmission;
        private Label _lblDeflection;

        private Button _btnOK;                                         
        private Button _btnCancel;

        private HexSimGUIUtils.NumDoubleBox _nbxMortality;                
        private HexSimGUIUtils.NumDoubleBox _nbxDeflection;

        private RichTextBox _rbxInfo;
        private Label _lblPrimaryCategory;
        private Label _lblCompanionCategory;
        private Label _lblMortality2;
        private Label _lblDeflection2;
        private Label _lblTransmission2;

        private HexSimGUIUtils.NumDoubleBox _nbxMortality2;
        private HexSimGUIUtils.NumDoubleBox _nbxDeflection2;

        private TableLayoutPanel _tlp;
        /// <summary>
        /// Holds a per-control validation message for each transmission label; the hover handlers
        /// show it.
        /// </summary>
        private ValidationToolTip _vtt;

        private Label _lblTransValue;

        private Label _lblTransValue2;
        private TextBox _tbxCategoryLabel;
        private Label _lblCategoryLabel;

        public Color CatATextColor
        {
            get { return _lblPrimaryCategory.ForeColor; }
            set { _lblPrimaryCategory.ForeColor = value; }
        }

        public Color CatBTextColor
        {
            get { return _lblCompanionCategory.ForeColor; }
            set { _lblCompanionCategory.ForeColor = value; }
        }

        public string InfoText
        {
            get { return _rbxInfo.Text; }
            set { _rbxInfo.Text = value; }
        }

        public Color InfoTextColor
        {
            get { return _rbxInfo.ForeColor;}
            set { _rbxInfo.ForeColor = value;}
        }

        /// <summary>
        /// Mortality is in the range [0,1].
        /// </summary>
        public float Mortality
        {
            set
            {
                float temp = value;
                // Out-of-range input is ignored rather than clamped. For example, setting 1.5
                // leaves the old value, and the next refresh puts that old value back into the
                // box. NaN fails both comparisons, so it is ignored too.
                if (temp >= 0 && temp <= 1)
                {
                    _mortality = temp;
                }
            }
            get { return _mortality; }
        }

        /// <summary>
        /// Deflection is in the range [0,1].
        /// </summary>
        public float Reflection
        {
            set
            {
                float temp = value;
                if (temp >= 0 && temp <= 1)
                {
                    _deflection = temp;
                }
            }
            get { return _deflection; }
        }

        /// <summary>
        /// Mortality is in the range [0,1].
        /// </summary>
        public float Mortality2
        {
            set
            {
                float temp = value;
                if (temp >= 0 && temp <= 1)
                {
                    _mortality2 = temp;
                }
            }
            get { return _mortality2; }
        }

        /// <summary>
        /// Deflection is in the range [0,1].
        /// </summary>
        public float Reflection2
        {
            set
            {
                float temp = value;
                if (temp >= 0 && temp <= 1)
                {
                    _deflection2 = temp;
                }
            }
            get { return _deflection2; }
        }

        /// <summary>
        /// Transmission is what remains after mortality and deflection.
        /// </summary>
        public float Transmission
        {
            get
            {
                // Each addend is in [0,1], so the result is never above 1, but it can drop below
                // zero. For example, mortality 0.6 and deflection 0.5 give -0.1.
                float temp = Mortality + Reflection;
                return 1f - temp;
            }
        }

        /// <summary>
        /// Transmission is what remains after mortality and deflection.
        /// </summary>
        public float Transmission2
        {
            get
            {
                // Same rule as Transmission, applied to the companion pair.
                float temp = Mortality2 + Reflection2;
                return 1f - temp;
            }
        }

        public string Label
        {
            set { _label = value; }
            get { return _label; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// This is a general-purpose dialog for barrier and edge attribution.  
        /// </summary>
        public BarrierAttribDialog(sbyte category)
        {
            // Must run first, because the category labels set below are created here.
            InitializeComponent();
            
            _lblPrimaryCategory.Text = String.Format("Category {0}", category);
            // The sum is an int, so category 127 shows "Category 128" instead of wrapping.
            _lblCompanionCategory.Text = String.Format("Category {0}", category + 1);

            // Takes the designer's initial size, so the user can enlarge the form but not shrink
            // it below its layout.
            this.MinimumSize = Size;
        }

        #endregion

        //-------------------------------------------------------------------------------
        #region Private Non-event methods

        private void UpdateDisplayedCtrls()
        {
            const string TRANS_OUT_OF_RANGE =
                "Probability of Transmission falls outside acceptable range.";
            
            // Every refresh overwrites all boxes from the stored fields, which is how rejected
            // entries revert on screen.
            _tbxCategoryLabel.Text = Label;
            
            _nbxMortality.Number = Mortality;
            _nbxDeflection.Number = Reflection;

            _lblTransValue.Text = String.Format("{0:F4}", Transmission);

            // The first argument is true when transmission is non-negative. Only the negative case
            // needs checking, because neither addend can be negative.
            HexSimDomain.MethodResult res =
                new HexSimDomain.MethodResult(!(Transmission < 0), "", TRANS_OUT_OF_RANGE);
            
            _vtt.SetValidation(_lblTransValue, res);

            _nbxMortality2.Number = Mortality2;
            _nbxDeflection2.Number = Reflection2;

            _lblTransValue2.Text = String.Format("{0:F4}", Transmission2);

            res =
                new HexSimDomain.MethodResult(!(Transmission2 < 0), "", TRANS_OUT_OF_RANGE);
            
            _vtt.SetValidation(_lblTransValue2, res);
        }

        #endregion

        //-------------------------------------------------------------------------------
        #region Event handler methods

        private void _nbxMortality_Validated(object sender, EventArgs e)
        {
            // Number is narrowed to float before the property's range check.
            float mort = Convert.ToSingle(_nbxMortality.Number);
            Mortality = mort;
            UpdateDisplayedCtrls();
        }

        private void _nbxReflection_Validated(object sender, EventArgs e)
        {
            float deflection = Convert.ToSingle(_nbxDeflection.Number);
            Reflection = deflection;
            UpdateDisplayedCtrls();
        }

        /// <summary>
        /// Wired to Validating rather than Validated. It never sets e.Cancel, so focus always
        /// leaves the box.
        /// </summary>
        private void _nbxMortality2_Validating(object sender, CancelEventArgs e)
        {
            float mort = Convert.ToSingle(_nbxMortality2.Number);
            Mortality2 = mort;
            UpdateDisplayedCtrls();
        }

        private void _nbxDeflection2_Validated(object sender, EventArgs e)
        {
            float deflection = Convert.ToSingle(_nbxDeflection2.Number);
            Reflection2 = deflection;
            UpdateDisplayedCtrls();
        }

        private void _tbxCategoryLabel_Validated(object sender, EventArgs e)
        {
            // Writes the field directly; the Label setter does the same assignment.
            _label = _tbxCategoryLabel.Text;
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Checks both pairs. On failure the form stays open with every entered value kept.
            if (Transmission < 0 || Transmission2 < 0)
            {
                const string TRANS_OUT_OF_RANGE =
                    "Barrier attributes are probabilities, and may only range between zero and one.\n"
                    + "The probability of transmission presently falls outside of the acceptable range.";
                
                MessageBox.Show(
                    TRANS_OUT_OF_RANGE, "Invalid Barrier Attributes", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
                return;
            }
            
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK;
        }


        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// A tooltip appears only for a control whose validation set non-empty text. Active is
        /// switched on just for that display.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string toolTip = _vtt.GetToolTip(ctrl);
            if (toolTip != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTip, ctrl);
            }
        }

        /// <summary>
        /// Hides only a tooltip that was actually shown, then deactivates it so plain hovering does
        /// not pop it up.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;

            if (_vtt.Active)
            {
                _vtt.Hide(ctrl);
            }
            _vtt.Active = false;
        }

        #endregion

        //-------------------------------------------------------------------------------
        #region Form Overrides

        protected override void OnLoad(EventArgs e)
        {
            // The controls are filled before base.OnLoad raises Load, so they already show the
            // values the caller set.
            UpdateDisplayedCtrls();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the validation tooltip, so it is released here.
            if (disposing && (components != null))
            { components.Dispose(); }

            base.Dispose(disposing);
        }
        #endregion

        //-------------------------------------------------------------------------------
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(BarrierAttribDialog));
            this._lblMortality = new System.Windows.Forms.Label();
            this._lblTransmission = new System.Windows.Forms.Label();
            this._lblDeflection = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._rbxInfo = new System.Windows.Forms.RichTextBox();
            this._lblPrimaryCategory = new System.Windows.Forms.Label();
            this._lblCompanionCategory = new System.Windows.Forms.Label();
            this._lblMortality2 = new System.Windows.Forms.Label();
            this._lblDeflection2 = new System.Windows.Forms.Label();
            this._lblTransmission2 = new System.Windows.Forms.Label();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._nbxDeflection2 = new HexSimGUIUtils.NumDoubleBox();
            this._nbxMortality2 = new HexSimGUIUtils.NumDoubleBox();
            this._nbxMortality = new HexSimGUIUtils.NumDoubleBox();
            this._nbxDeflection = new HexSimGUIUtils.NumDoubleBox();
            this._lblTransValue = new System.Windows.Forms.Label();
            this._lblTransValue2 = new System.Windows.Forms.Label();
            this._tbxCategoryLabel = new System.Windows.Forms.TextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._lblCategoryLabel = new System.Windows.Forms.Label();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblMortality
            // 
            this._lblMortality.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMortality.AutoSize = true;
            this._lblMortality.Location = new System.Drawing.Point(4, 61);
            this._lblMortality.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblMortality.Name = "_lblMortality";
            this._lblMortality.Size = new System.Drawing.Size(144, 17);
            this._lblMortality.TabIndex = 0;
            this._lblMortality.Text = "Probablity of Mortality";
            this._lblMortality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblTransmission
            // 
            this._lblTransmission.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTransmission.AutoSize = true;
            this._lblTransmission.Location = new System.Drawing.Point(4, 120);
            this._lblTransmission.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblTransmission.Name = "_lblTransmission";
            this._lblTransmission.Size = new System.Drawing.Size(178, 17);
            this._lblTransmission.TabIndex = 1;
            this._lblTransmission.Text = "Probability of Transmission";
            this._lblTransmission.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblDeflection
            // 
            this._lblDeflection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDeflection.AutoSize = true;
            this._lblDeflection.Location = new System.Drawing.Point(4, 91);
            this._lblDeflection.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblDeflection.Name = "_lblDeflection";
            this._lblDeflection.Size = new System.Drawing.Size(157, 17);
            this._lblDeflection.TabIndex = 2;
            this._lblDeflection.Text = "Probability of Deflection";
            this._lblDeflection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOK.Location = new System.Drawing.Point(4, 354);
            this._btnOK.Margin = new System.Windows.Forms.Padding(4);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(100, 28);
            this._btnOK.TabIndex = 4;
            this._btnOK.Text = "Accept";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(259, 354);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(100, 28);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _rbxInfo
            // 
            this._rbxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._tlp.SetColumnSpan(this._rbxInfo, 3);
            this._rbxInfo.DetectUrls = false;
            this._rbxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rbxInfo.Location = new System.Drawing.Point(4, 264);
            this._rbxInfo.Margin = new System.Windows.Forms.Padding(4);
            this._rbxInfo.Name = "_rbxInfo";
            this._rbxInfo.ReadOnly = true;
            this._rbxInfo.Size = new System.Drawing.Size(355, 82);
            this._rbxInfo.TabIndex = 8;
            this._rbxInfo.TabStop = false;
            this._rbxInfo.Text = "Message Text Goes Here";
            // 
            // _lblPrimaryCategory
            // 
            this._lblPrimaryCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPrimaryCategory.AutoSize = true;
            this._lblPrimaryCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPrimaryCategory.Location = new System.Drawing.Point(3, 38);
            this._lblPrimaryCategory.Name = "_lblPrimaryCategory";
            this._lblPrimaryCategory.Size = new System.Drawing.Size(133, 17);
            this._lblPrimaryCategory.TabIndex = 9;
            this._lblPrimaryCategory.Text = "Primary Category";
            // 
            // _lblCompanionCategory
            // 
            this._lblCompanionCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCompanionCategory.AutoSize = true;
            this._lblCompanionCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCompanionCategory.Location = new System.Drawing.Point(3, 153);
            this._lblCompanionCategory.Name = "_lblCompanionCategory";
            this._lblCompanionCategory.Size = new System.Drawing.Size(158, 17);
            this._lblCompanionCategory.TabIndex = 10;
            this._lblCompanionCategory.Text = "Companion Category";
            // 
            // _lblMortality2
            // 
            this._lblMortality2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMortality2.AutoSize = true;
            this._lblMortality2.Location = new System.Drawing.Point(3, 174);
            this._lblMortality2.Name = "_lblMortality2";
            this._lblMortality2.Size = new System.Drawing.Size(147, 17);
            this._lblMortality2.TabIndex = 11;
            this._lblMortality2.Text = "Probability of Mortality";
            // 
            // _lblDeflection2
            // 
            this._lblDeflection2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDeflection2.AutoSize = true;
            this._lblDeflection2.Location = new System.Drawing.Point(3, 200);
            this._lblDeflection2.Name = "_lblDeflection2";
            this._lblDeflection2.Size = new System.Drawing.Size(157, 17);
            this._lblDeflection2.TabIndex = 12;
            this._lblDeflection2.Text = "Probability of Deflection";
            // 
            // _lblTransmission2
            // 
            this._lblTransmission2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTransmission2.AutoSize = true;
            this._lblTransmission2.Location = new System.Drawing.Point(3, 227);
            this._lblTransmission2.Name = "_lblTransmission2";
            this._lblTransmission2.Size = new System.Drawing.Size(178, 17);
            this._lblTransmission2.TabIndex = 13;
            this._lblTransmission2.Text = "Probability of Transmission";
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._btnOK, 0, 13);
            this._tlp.Controls.Add(this._rbxInfo, 0, 12);
            this._tlp.Controls.Add(this._btnCancel, 2, 13);
            this._tlp.Controls.Add(this._nbxDeflection2, 2, 9);
            this._tlp.Controls.Add(this._lblPrimaryCategory, 0, 2);
            this._tlp.Controls.Add(this._nbxMortality2, 2, 8);
            this._tlp.Controls.Add(this._lblMortality, 0, 3);
            this._tlp.Controls.Add(this._lblTransmission2, 0, 10);
            this._tlp.Controls.Add(this._lblDeflection, 0, 4);
            this._tlp.Controls.Add(this._lblDeflection2, 0, 9);
            this._tlp.Controls.Add(this._lblTransmission, 0, 5);
            this._tlp.Controls.Add(this._lblMortality2, 0, 8);
            this._tlp.Controls.Add(this._nbxMortality, 2, 3);
            this._tlp.Controls.Add(this._lblCompanionCategory, 0, 7);
            this._tlp.Controls.Add(this._nbxDeflection, 2, 4);
            this._tlp.Controls.Add(this._lblTransValue, 2, 5);
            this._tlp.Controls.Add(this._lblTransValue2, 2, 10);
            this._tlp.Controls.Add(this._tbxCategoryLabel, 2, 0);
            this._tlp.Controls.Add(this._lblCategoryLabel, 0, 0);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new System.Windows.Forms.Padding(4);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 14;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(363, 386);
            this._tlp.TabIndex = 14;
            // 
            // _nbxDeflection2
            // 
            this._nbxDeflection2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxDeflection2.AutoFormat = false;
            this._nbxDeflection2.Decimals = 4;
            this._nbxDeflection2.Location = new System.Drawing.Point(205, 198);
            this._nbxDeflection2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._nbxDeflection2.Name = "_nbxDeflection2";
            this._nbxDeflection2.Number = 0;
            this._nbxDeflection2.Size = new System.Drawing.Size(155, 22);
            this._nbxDeflection2.TabIndex = 3;
            this._nbxDeflection2.Text = "0.0000";
            this._nbxDeflection2.Validated += new System.EventHandler(this._nbxDeflection2_Validated);
            // 
            // _nbxMortality2
            // 
            this._nbxMortality2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxMortality2.AutoFormat = false;
            this._nbxMortality2.Decimals = 4;
            this._nbxMortality2.Location = new System.Drawing.Point(205, 172);
            this._nbxMortality2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._nbxMortality2.Name = "_nbxMortality2";
            this._nbxMortality2.Number = 0;
            this._nbxMortality2.Size = new System.Drawing.Size(155, 22);
            this._nbxMortality2.TabIndex = 2;
            this._nbxMortality2.Text = "0.0000";
            this._nbxMortality2.Validating += new System.ComponentModel.CancelEventHandler(this._nbxMortality2_Validating);
            // 
            // _nbxMortality
            // 
            this._nbxMortality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxMortality.AutoFormat = false;
            this._nbxMortality.Decimals = 4;
            this._nbxMortality.Location = new System.Drawing.Point(206, 59);
            this._nbxMortality.Margin = new System.Windows.Forms.Padding(4);
            this._nbxMortality.Name = "_nbxMortality";
            this._nbxMortality.Number = 0;
            this._nbxMortality.Size = new System.Drawing.Size(153, 22);
            this._nbxMortality.TabIndex = 0;
            this._nbxMortality.Text = "0.0000";
            this._nbxMortality.Validated += new System.EventHandler(this._nbxMortality_Validated);
            // 
            // _nbxDeflection
            // 
            this._nbxDeflection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxDeflection.AutoFormat = false;
            this._nbxDeflection.Decimals = 4;
            this._nbxDeflection.Location = new System.Drawing.Point(206, 89);
            this._nbxDeflection.Margin = new System.Windows.Forms.Padding(4);
            this._nbxDeflection.Name = "_nbxDeflection";
            this._nbxDeflection.Number = 0;
            this._nbxDeflection.Size = new System.Drawing.Size(153, 22);
            this._nbxDeflection.TabIndex = 1;
            this._nbxDeflection.Text = "0.0000";
            this._nbxDeflection.Validated += new System.EventHandler(this._nbxReflection_Validated);
            // 
            // _lblTransValue
            // 
            this._lblTransValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblTransValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblTransValue.Location = new System.Drawing.Point(206, 115);
            this._lblTransValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblTransValue.Name = "_lblTransValue";
            this._lblTransValue.Size = new System.Drawing.Size(153, 28);
            this._lblTransValue.TabIndex = 14;
            this._lblTransValue.Text = "transmission value";
            this._lblTransValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblTransValue.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblTransValue.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblTransValue2
            // 
            this._lblTransValue2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblTransValue2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblTransValue2.Location = new System.Drawing.Point(206, 222);
            this._lblTransValue2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblTransValue2.Name = "_lblTransValue2";
            this._lblTransValue2.Size = new System.Drawing.Size(153, 28);
            this._lblTransValue2.TabIndex = 15;
            this._lblTransValue2.Text = "transmission value2";
            this._lblTransValue2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblTransValue2.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblTransValue2.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _tbxCategoryLabel
            // 
            this._tbxCategoryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxCategoryLabel.Location = new System.Drawing.Point(205, 3);
            this._tbxCategoryLabel.Name = "_tbxCategoryLabel";
            this._tbxCategoryLabel.Size = new System.Drawing.Size(155, 22);
            this._tbxCategoryLabel.TabIndex = 17;
            this._tbxCategoryLabel.Validated += new System.EventHandler(this._tbxCategoryLabel_Validated);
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
            // _lblCategoryLabel
            // 
            this._lblCategoryLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCategoryLabel.AutoSize = true;
            this._lblCategoryLabel.Location = new System.Drawing.Point(4, 5);
            this._lblCategoryLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblCategoryLabel.Name = "_lblCategoryLabel";
            this._lblCategoryLabel.Size = new System.Drawing.Size(104, 17);
            this._lblCategoryLabel.TabIndex = 18;
            this._lblCategoryLabel.Text = "Category Label";
            this._lblCategoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BarrierAttribDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 386);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "BarrierAttribDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Edit Barrier Attributes";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
