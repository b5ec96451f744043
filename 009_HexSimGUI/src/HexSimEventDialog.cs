/*
 * Shows one HexSimEvent in a resizable tool window: a name box, Recover and Close buttons, and an
 * editor control whose class is found by reflection from the event type's ControlTypeAttribute.
 * The constructor builds that control before the designer controls, then sizes the form around it.
 * While the dialog is open it listens to the event's DependencyChanged and Deleted notifications,
 * and it stops listening in OnClosing. A name edit is checked in Validating and applied in
 * Validated, both against the EventsMgr that directly holds the event. That manager is either the
 * scenario's top-level list or the list of a nested EventGroup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Data;
using HexSimDomain;

namespace HexSimGUI {

	public class HexSimEventDialog : Form	{
		private System.ComponentModel.IContainer	components;
		private System.Windows.Forms.Button _btnRecover;
		private System.Windows.Forms.Button _btnClose;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.TextBox _tbxName;
		private BaseForm _baseForm;
		/// <summary>
		/// Set only by the public constructor; the private constructor leaves this and _curEvCtrl
		/// null.
		/// </summary>
		private HexSimEvent _pEvent;
		/// <summary>
		/// Its concrete type depends on the event's runtime type and is chosen in
		/// InitializeHexSimEventCtrl.
		/// </summary>
		private HexSimEventCtrl _curEvCtrl;

		protected override void Dispose ( bool disposing ) {
			if ( disposing && components != null ) {
				components.Dispose ();
			}
			base.Dispose ( disposing );
		}

		private void InitializeComponent () {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexSimEventDialog));
			this._btnRecover = new System.Windows.Forms.Button();
			this._btnClose = new System.Windows.Forms.Button();
			this._lblName = new System.Windows.Forms.Label();
			this._tbxName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// _btnRecover
			// 
			this._btnRecover.Anchor = System.Windows.Forms.AnchorStyles.Bottom
						| System.Windows.Forms.AnchorStyles.Right;
			this._btnRecover.Location = new System.Drawing.Point(133, 248);
			this._btnRecover.Name = "_btnRecover";
			this._btnRecover.Size = new System.Drawing.Size(75, 23);
			this._btnRecover.TabIndex = 3;
			this._btnRecover.Text = "Recover";
			this._btnRecover.UseVisualStyleBackColor = true;
			this._btnRecover.Click += new System.EventHandler(this._btnRecover_Click);
			// 
			// _btnClose
			// 
			this._btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom
						| System.Windows.Forms.AnchorStyles.Right;
			this._btnClose.Location = new System.Drawing.Point(214, 248);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(75, 23);
			this._btnClose.TabIndex = 4;
			this._btnClose.Text = "Close";
			this._btnClose.UseVisualStyleBackColor = true;
			this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
			// 
			// _lblName
			// 
			this._lblName.AutoSize = true;
			this._lblName.Location = new System.Drawing.Point(3, 8);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(35, 13);
			this._lblName.TabIndex = 8;
			this._lblName.Text = "Name";
			this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbxName
			// 
			this._tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._tbxName.Location = new System.Drawing.Point(44, 4);
			this._tbxName.Name = "_tbxName";
			this._tbxName.Size = new System.Drawing.Size(245, 20);
			this._tbxName.TabIndex = 1;
			this._tbxName.Validated += new System.EventHandler(this._tbxName_Validated);
			this._tbxName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxName_Validating);
			// 
			// HexSimEventDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 274);
			this.Controls.Add(this._tbxName);
			this.Controls.Add(this._lblName);
			this.Controls.Add(this._btnClose);
			this.Controls.Add(this._btnRecover);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "HexSimEventDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Event Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public string QualifiedName {
			// Returns an empty string when no event is attached.
			get { return (_pEvent != null) ? _pEvent.QualifiedName : ""; }
		}

		public BaseForm TheBaseForm {
			get { return _baseForm; }
		}

		public HexSimEvent CurEv {
			get { return _pEvent; }
		}

		/// <summary>
		/// Order matters: the editor control is built from the event first, the designer controls
		/// next, and InitializeFormLayout runs last because it reads _tbxName, _lblName, _btnClose
		/// and the control's size. The control gets the form's 6x13 auto-scale dimensions so both
		/// scale by the same factor.
		/// </summary>
		public HexSimEventDialog ( HexSimEvent pEvent, BaseForm theBaseForm ) : base () {
			_baseForm = theBaseForm;
			_pEvent = pEvent;
			InitializeHexSimEventCtrl ( _pEvent );
			InitializeComponent ();
			_curEvCtrl.AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
			_curEvCtrl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add ( _curEvCtrl );
			InitializeFormLayout ();
		}

		private HexSimEventDialog () : base () {
			InitializeComponent ();
		}

		public void InitState () {
			_curEvCtrl.InitState ();
		}

		public void UpdateState () {
			_curEvCtrl.UpdateState ();
			_tbxName.Text = _pEvent.Name;
		}

		private void InitializeHexSimEventCtrl ( HexSimEvent pEvent ) {
			// Types are compared by equality, so only the event's exact runtime type matches, not
			// a base type. If no subtype matches, the attribute is absent, or Type.GetType cannot
			// resolve the stored name, controlType stays null and a HexSimException is thrown.
			List<Type> allEvents = HexSimEvent.GetEventSubTypes ();
			Type controlType = null;
			foreach ( Type current in allEvents ) {
				if ( current == pEvent.GetType () ) {
					ControlTypeAttribute ctrlTypeAttr = (ControlTypeAttribute)Attribute.GetCustomAttribute ( current, typeof ( ControlTypeAttribute ) );
					if ( ctrlTypeAttr != null ) {
						controlType = Type.GetType ( ctrlTypeAttr.ControlType );
					}
				}
			}
			if ( controlType == null ) {
				string s = String.Format ( "No control type found for event type {0}", pEvent.GetType () );
				throw new HexSimException ( s );
			}
			// The control class needs a public parameterless constructor.
			ConstructorInfo ci = controlType.GetConstructor ( System.Type.EmptyTypes );
			_curEvCtrl = (HexSimEventCtrl)ci.Invoke ( null );
			if ( _curEvCtrl != null ) {
				_curEvCtrl.Name = "_curEvCtrl";
				_curEvCtrl.TheScenario = _pEvent.TheScenario;
				// These handlers are removed in OnClosing; -= works with a new delegate because
				// delegates with the same target and method compare equal.
				_pEvent.DependencyChanged += new HexSimEvent.DependencyChangedEventHandler ( this._pEvent_DependencyChanged );
				_pEvent.Deleted += new HexSimEvent.DeletedEventHandler ( this._pEvent_Deleted );
			}
		}

		private void InitializeFormLayout () {
			SuspendLayout ();
			// With the designer sizes: 2*4+20 = 28 above the control; bottomSpace = 274-(248+23) =
			// 3, plus 274-248 = 26, giving 29, which reserves the button row; rightSpace =
			// 292-(44+245) = 3. For a 300x200 control placed at (4,29), the client area becomes
			// 307x258.
			int topToLabelTopMargin = 2 * _tbxName.Location.Y + _tbxName.Height;
			int bottomSpace = ( ClientSize ).Height;
			bottomSpace -= _btnClose.Location.Y + _btnClose.Height;
			bottomSpace += ClientSize.Height - _btnClose.Location.Y;
			int leftMargin = _lblName.Location.X;
			int rightSpace = ClientSize.Width;
			rightSpace -= _tbxName.Location.X + _tbxName.Width;
			_curEvCtrl.Location = new Point ( leftMargin + 1, topToLabelTopMargin + 1 );
			// Anchoring top-left while ClientSize changes keeps the resize from stretching the
			// control. Re-anchoring on all four sides afterwards lets it grow with later user
			// resizing. MinimumSize stops the form from shrinking below its content.
			_curEvCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			int h = topToLabelTopMargin + _curEvCtrl.Height + bottomSpace + 1;
			int w = leftMargin + _curEvCtrl.Width + rightSpace + 1;
			ClientSize = new Size ( w, h );
			this.MinimumSize = Size;
			_curEvCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Removes the title-bar system buttons.
			ControlBox = false;
			this.ResumeLayout ();
		}

		public void RefreshDialogTitle () {
			if ( _pEvent == null ) {
				this.Text = "HexSim Event Data";
			} else {
				// The title has the form "scenario display name | qualified name".
				this.Text = String.Format ( "{0} | {1}", _pEvent.TheScenario.DisplayName, _pEvent.QualifiedName );
			}
		}

		public void UpdatePopulationComboBox () {
			_curEvCtrl.UpdatePopulationComboBox ();
		}

		/// <summary>
		/// After the event changes elsewhere, the control and name box are refreshed and validation
		/// runs again on the new text.
		/// </summary>
		private void _pEvent_DependencyChanged ( object sender, EventArgs e ) {
			if ( _curEvCtrl != null ) {
				_curEvCtrl.UpdateState ();
				_tbxName.Text = _pEvent.Name;
				RefreshDialogTitle ();
				this.ValidateChildren ();
			}
		}

		private void _pEvent_Deleted ( object sender, EventArgs e ) {
			Close ();
		}

		/// <summary>
		/// An empty name is put back to the current name, selected, and the focus change is
		/// cancelled. This check uses the untrimmed text; Validated trims before renaming.
		/// </summary>
		private void _tbxName_Validating ( object sender, System.ComponentModel.CancelEventArgs e ) {
			string name = _tbxName.Text;
			if ( name == "" ) {
				_tbxName.Text = _pEvent.Name;
				_tbxName.Select ( 0, _tbxName.Text.Length );
				e.Cancel = true;
			} else {
				if ( name != _pEvent.Name ) {
					// An event that is not in the scenario's top-level sequence must belong to a
					// group, so the group whose list holds it is looked up.
					EventsMgr em = _pEvent.TheScenario.Events;
					if ( !( em.Sequence.Contains ( _pEvent ) ) ) {
						em = FindEventGroupEventsManager ( em, _pEvent );
					}
					MethodResult mr = em.IsValidNewName ( _pEvent.GetType (), name );
					if ( !(bool)mr ) {
						_tbxName.Text = _pEvent.Name;
						MessageBox.Show ( mr.Text, "Invalid HexSim Event Name", MessageBoxButtons.OK, MessageBoxIcon.Stop );
						e.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Checks every group at this level for a direct hit before recursing into the groups in
		/// order. Returns the EventList that directly contains ev, or null. Example: for [A, G1[B,
		/// G2[C]]] and C, G1's list holds no C, so the search recurses into G1 and returns G2's
		/// list.
		/// </summary>
		private EventsMgr FindEventGroupEventsManager ( EventsMgr mgr, HexSimEvent ev ) {
			List<EventGroup> eventGroups = new List<EventGroup> ();
			foreach ( HexSimEvent current in mgr.Sequence ) {
				if ( current is EventGroup ) {
					if ( ( (EventGroup)current ).EventList.Sequence.Contains ( ev ) ) {
						return ( (EventGroup)current ).EventList;
					}
					eventGroups.Add ( (EventGroup)current );
				}
			}
			foreach ( EventGroup current in eventGroups ) {
				EventsMgr recursiveSearchResult = FindEventGroupEventsManager ( current.EventList, ev );
				if ( recursiveSearchResult != null ) {
					return recursiveSearchResult;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs only when Validating was not cancelled. On a failed rename the old name is
		/// restored, and the title is refreshed either way so it shows the current qualified name.
		/// </summary>
		private void _tbxName_Validated ( object sender, System.EventArgs e ) {
			if ( _pEvent == null ) {
				return;
			}
			string oldName = _pEvent.Name;
			string newName = _tbxName.Text.Trim ();
			// The text is trimmed first, so "Foo " for an event named "Foo" causes no rename.
			if ( newName != _pEvent.Name ) {
				EventsMgr em = _pEvent.TheScenario.Events;
				if ( !( em.Sequence.Contains ( _pEvent ) ) ) {
					em = FindEventGroupEventsManager ( em, _pEvent );
				}
				MethodResult mr = em.Rename ( _pEvent, newName );
				if ( (bool)mr ) {
					_tbxName.Text = newName;
				} else {
					_tbxName.Text = oldName;
					MessageBox.Show ( mr.Text, "Rename Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop );
				}
			}
			RefreshDialogTitle ();
		}

		private void _btnRecover_Click ( object sender, EventArgs e ) {
			string msg = "Replace current changes with previously saved data?";
			DialogResult dr = MessageBox.Show ( msg, "Confirm Recover Data", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning );
			if ( dr != DialogResult.OK ) {
				return;
			}
			// The scenario view is refreshed whether or not the reload succeeded, before any
			// failure message appears.
			MethodResult mr = _curEvCtrl.Reload ();
			TheBaseForm.WSCtrls.UpdateScenariosView ();
			if ( !(bool)mr ) {
				MessageBox.Show ( mr.Text, "Recover Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		private void _btnClose_Click ( object sender, System.EventArgs e ) {
			Close ();
		}

		/// <summary>
		/// Binds the control to the event before base.OnLoad raises the Load event.
		/// </summary>
		protected override void OnLoad ( EventArgs e ) {
			_curEvCtrl.SetDataSource ( _pEvent );
			RefreshDialogTitle ();
			_tbxName.Text = _pEvent.Name;
			_curEvCtrl.Focus ();
			base.OnLoad ( e );
		}

		/// <summary>
		/// Detaching stops a later change or deletion of the event from calling into this closed
		/// dialog. A group's control is also told to close its event dialogs through
		/// CloseAllEventDialogs.
		/// </summary>
		protected override void OnClosing ( System.ComponentModel.CancelEventArgs e ) {
			_pEvent.DependencyChanged -= new HexSimEvent.DependencyChangedEventHandler ( this._pEvent_DependencyChanged );
			_pEvent.Deleted -= new HexSimEvent.DeletedEventHandler ( this._pEvent_Deleted );
			if ( _curEvCtrl is EventGroupCtrl ) {
				( (EventGroupCtrl)_curEvCtrl ).CloseAllEventDialogs ();
			}
			base.OnClosing ( e );
		}

		protected override void OnActivated ( EventArgs e ) {
			// When the dialog comes back to the front, the name box is validated again against the
			// event's current state.
			ValidateChildren ();
			base.OnActivated ( e );
		}

		protected override void OnDeactivate ( EventArgs e ) {
			// Blur the textbox on deactivate so that if the dialog is reactivated,
			// the textbox validation will occur. Otherwise the focus would still
			// be on the textbox but it would need to be clicked on to reactivate it.
			_btnClose.Focus (); // change focus to something meaningless
			// Moving focus off the name box first lets this ValidateChildren call commit a pending
			// name edit through Validating and Validated before the dialog loses activation.
			ValidateChildren ();
			base.OnDeactivate ( e );
		}

		/// <summary>
		/// Formats the size and auto-scale settings of the form and the editor control, one per
		/// line, after a leading blank line.
		/// </summary>
		private string ScaleInfoAsString () {
			string crlf = Environment.NewLine;
			StringBuilder sb = new StringBuilder ();
			sb.Append ( crlf );
			sb.AppendFormat ( "this.Size                {0}{1}", Size, crlf );
			sb.AppendFormat ( "this.ClientSize          {0}{1}", ClientSize, crlf );
			sb.AppendFormat ( "this.AutoScaleDimensions {0}{1}", AutoScaleDimensions, crlf );
			sb.AppendFormat ( "this.AutoScaleFactor     {0}{1}", AutoScaleFactor, crlf );
			sb.AppendFormat ( "this.AutoScaleMode       {0}{1}", AutoScaleMode, crlf );
			sb.AppendFormat ( "_curEvCtrl.Size                {0}{1}", _curEvCtrl.Size, crlf );
			sb.AppendFormat ( "_curEvCtrl.ClientSize          {0}{1}", _curEvCtrl.ClientSize, crlf );
			sb.AppendFormat ( "_curEvCtrl.AutoScaleDimensions {0}{1}", _curEvCtrl.AutoScaleDimensions, crlf );
			sb.AppendFormat ( "_curEvCtrl.AutoScaleMode       {0}{1}", _curEvCtrl.AutoScaleMode, crlf );
			return sb.ToString ();
		}

	}
}
