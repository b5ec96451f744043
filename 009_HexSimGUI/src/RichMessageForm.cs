/*
 * Shows text in a read-only, monospaced, non-wrapping rich text box inside a resizable tool
 * window, with buttons to save the text to a file, append it to a file, or close. The
 * parameterless constructor hides the append button and allows rich text; the other constructor
 * sets both choices. _useRichText decides both the file types offered and how Save writes the
 * file. Save goes through the rich text box's own SaveFile, while Append writes only the plain
 * Text with a StreamWriter. InitialDirectory is used to seed either dialog only when it names a
 * directory that exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace HexSimGUI
{
	public class RichMessageForm : System.Windows.Forms.Form
	{
		public string MessageText
		{
			get { return _rbx.Text; }
			set { _rbx.Text = value; }
		}

		private string _initialDirectory;
		public string InitialDirectory
		{
			get { return _initialDirectory; }
			set { _initialDirectory = value; }
		}

		public RichMessageForm()
		{
			InitializeComponent();
			_initialDirectory = "";
			// The designed size becomes the smallest allowed, so the window can be enlarged but
			// never shrunk below its initial layout.
			this.MinimumSize = this.Size;
			_btnAppend.Visible = false;
			_useRichText = true;
		}

		public RichMessageForm( bool allowAppend, bool useRichText )
		{
			InitializeComponent();
			_initialDirectory = "";
			this.MinimumSize = this.Size;
			_btnAppend.Visible = allowAppend;
			_useRichText = useRichText;
		}


		private System.Windows.Forms.RichTextBox _rbx;
		private System.Windows.Forms.Button _btnSave;
		private System.Windows.Forms.Button _btnClose;
		private System.Windows.Forms.TableLayoutPanel _tlp;
		private System.Windows.Forms.Button _btnAppend;
		private bool _useRichText;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichMessageForm));
            this._rbx = new System.Windows.Forms.RichTextBox();
            this._btnSave = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._btnAppend = new System.Windows.Forms.Button();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _rbx
            // 
            this._rbx.BackColor = System.Drawing.SystemColors.Window;
            this._rbx.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._tlp.SetColumnSpan(this._rbx, 3);
            this._rbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rbx.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rbx.Location = new System.Drawing.Point(3, 3);
            this._rbx.Name = "_rbx";
            this._rbx.ReadOnly = true;
            this._rbx.Size = new System.Drawing.Size(382, 331);
            this._rbx.TabIndex = 2;
            this._rbx.Text = "richTextBox1";
            this._rbx.WordWrap = false;
            // 
            // _btnSave
            // 
            this._btnSave.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnSave.Location = new System.Drawing.Point(3, 340);
            this._btnSave.Name = "_btnSave";
            this._btnSave.Size = new System.Drawing.Size(90, 23);
            this._btnSave.TabIndex = 1;
            this._btnSave.Text = "Save to File";
            this._btnSave.Click += new System.EventHandler(this._btnSave_Click);
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnClose.Location = new System.Drawing.Point(295, 340);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(90, 23);
            this._btnClose.TabIndex = 2;
            this._btnClose.Text = "Close";
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._rbx, 0, 0);
            this._tlp.Controls.Add(this._btnClose, 2, 1);
            this._tlp.Controls.Add(this._btnSave, 0, 1);
            this._tlp.Controls.Add(this._btnAppend, 1, 1);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new System.Windows.Forms.Padding(0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(388, 366);
            this._tlp.TabIndex = 3;
            // 
            // _btnAppend
            // 
            this._btnAppend.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnAppend.Location = new System.Drawing.Point(99, 340);
            this._btnAppend.Name = "_btnAppend";
            this._btnAppend.Size = new System.Drawing.Size(90, 23);
            this._btnAppend.TabIndex = 3;
            this._btnAppend.Text = "Append to File";
            this._btnAppend.Click += new System.EventHandler(this._btnAppend_Click);
            // 
            // RichMessageForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(388, 366);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RichMessageForm";
            this.Text = "RichMessageForm";
            this._tlp.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void _btnSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			
			sfd.Title = "Save Message Text To File";
			sfd.Filter = "As Plain Text (*.txt)|*.txt|As Rich Text (*.rtf)|*.rtf";
			if (! _useRichText)
				sfd.Filter = "As Plain Text (*.txt)|*.txt";

			// An empty or nonexistent directory is skipped, leaving the dialog at its default
			// location.
			if (_initialDirectory != "" && System.IO.Directory.Exists(_initialDirectory))
				sfd.InitialDirectory = _initialDirectory;
			
			sfd.FilterIndex = 0;
			sfd.RestoreDirectory = true;
		
			System.Windows.Forms.DialogResult result = sfd.ShowDialog( this );
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				// The extension is compared in lower case, so "Log.RTF" saves as RichText, while
				// "log.txt" or a name with no extension saves as PlainText.
				RichTextBoxStreamType stype = (System.IO.Path.GetExtension( sfd.FileName ).ToLower() == ".rtf" )
					? RichTextBoxStreamType.RichText
					: RichTextBoxStreamType.PlainText;
				// With rich text off, the file is always plain text whatever extension the user
				// typed.
				if (! _useRichText)
					stype = RichTextBoxStreamType.PlainText;

				_rbx.SaveFile( sfd.FileName, stype );
			}
		}

		private void _btnAppend_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			
			sfd.Title = "Save Message Text To File";
			sfd.Filter = "As Plain Text (*.txt)|*.txt|As Rich Text (*.rtf)|*.rtf";
			if (! _useRichText)
				sfd.Filter = "As Plain Text (*.txt)|*.txt";

			// Choosing an existing file is the normal case when appending, so the overwrite
			// warning is turned off.
			sfd.OverwritePrompt = false;

			if (_initialDirectory != "" && System.IO.Directory.Exists(_initialDirectory))
				sfd.InitialDirectory = _initialDirectory;
			
			sfd.FilterIndex = 0;
			sfd.RestoreDirectory = true;

			System.Windows.Forms.DialogResult result = sfd.ShowDialog( this );
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				// Only plain Text is appended, even to a .rtf file, and nothing separates this
				// text from what the file already holds.
				string text = _rbx.Text;
				// The true argument opens the file for appending and creates it if it does not
				// exist.
				System.IO.StreamWriter theWriter = new System.IO.StreamWriter( sfd.FileName, true );
				theWriter.Write( text );
				theWriter.Close();
			}
		}

		private void _btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

	}
}
