/*
 * A WinForms user control that edits one InteractionInstance: its secondary population, its
 * presence and colocation modes, its colocation spatial data, and the traits chosen for the
 * primary and secondary populations, with a trait matrix control below the trait lists.
 * SetDataSource binds the instance and fills the selectors from the scenario and the owning
 * InteractionCtrl. It then calls UpdateState, which copies the instance's values into the
 * controls. Event handlers write the user's choices straight back into the instance; when the
 * population or a trait set changes, they clear its Outcomes and tell the matrix to rebuild. A
 * validation tooltip marks invalid selectors and shows its message while the mouse hovers over
 * them.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI {
	public class InteractionInstanceCtrl : HexSimEventCtrl {

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _tlp1;
		private System.Windows.Forms.Label _lblPopulation;
		private System.Windows.Forms.Label _lblPresence;
		private System.Windows.Forms.Label _lblColocationValue;
		private System.Windows.Forms.Label _lblColocationSeries;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
		private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxPresence;
		private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxColocation;
		private SpatialDataSourceCtrl _sdsColocationSeries;
		private System.Windows.Forms.Label _lblP1Traits;
		private System.Windows.Forms.Label _lblP2Traits;
		private HexSimGUIUtils.RestrictedCheckedListBox _ckbP1Traits;
		private HexSimGUIUtils.RestrictedCheckedListBox _ckbP2Traits;
		private InteractionInstanceMatrixCtrl _mtxTraits;
		private ValidationToolTip _vtt;
		private System.Windows.Forms.SplitContainer _spl1;
		private System.Windows.Forms.TableLayoutPanel _tlpTraits;

		/// <summary>
		/// The parent is stored before the controls are built because SetDataSource reads the
		/// owning interaction's population through it.
		/// </summary>
		public InteractionInstanceCtrl(InteractionCtrl parent) {
			_primary = parent;
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._tlp1 = new System.Windows.Forms.TableLayoutPanel();
			this._spl1 = new System.Windows.Forms.SplitContainer();
			this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
			this._ckbP2Traits = new HexSimGUIUtils.RestrictedCheckedListBox();
			this._ckbP1Traits = new HexSimGUIUtils.RestrictedCheckedListBox();
			this._lblP2Traits = new System.Windows.Forms.Label();
			this._lblP1Traits = new System.Windows.Forms.Label();
			this._mtxTraits = new HexSimGUI.InteractionInstanceMatrixCtrl();
			this._lblPopulation = new System.Windows.Forms.Label();
			this._lblPresence = new System.Windows.Forms.Label();
			this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxPresence = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
			this._cbxColocation = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
			this._lblColocationValue = new System.Windows.Forms.Label();
			this._lblColocationSeries = new System.Windows.Forms.Label();
			this._sdsColocationSeries = new HexSimGUI.SpatialDataSourceCtrl();
			this._vtt = new ValidationToolTip( components );
			this._tlp1.SuspendLayout();
			this._spl1.Panel1.SuspendLayout();
			this._spl1.Panel2.SuspendLayout();
			this._spl1.SuspendLayout();
			this._tlpTraits.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tlp1
			// 
			this._tlp1.ColumnCount = 4;
			this._tlp1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 25F ) );
			this._tlp1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 25F ) );
			this._tlp1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 25F ) );
			this._tlp1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 25F ) );
			this._tlp1.Controls.Add( this._spl1, 0, 5 );
			this._tlp1.Controls.Add( this._lblPopulation, 0, 1 );
			this._tlp1.Controls.Add( this._lblPresence, 1, 1 );
			this._tlp1.Controls.Add( this._cbxPopulation, 0, 2 );
			this._tlp1.Controls.Add( this._cbxPresence, 1, 2 );
			this._tlp1.Controls.Add( this._cbxColocation, 2, 2 );
			this._tlp1.Controls.Add( this._lblColocationValue, 2, 1 );
			this._tlp1.Controls.Add( this._lblColocationSeries, 3, 1 );
			this._tlp1.Controls.Add( this._sdsColocationSeries, 3, 2 );
			this._tlp1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp1.Location = new System.Drawing.Point( 0, 0 );
			this._tlp1.Name = "_tlp1";
			this._tlp1.RowCount = 6;
			this._tlp1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 4F ) );
			this._tlp1.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp1.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp1.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp1.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._tlp1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 20F ) );
			this._tlp1.Size = new System.Drawing.Size( 480, 300 );
			this._tlp1.TabIndex = 0;
			// 
			// _spl1
			// 
			this._tlp1.SetColumnSpan( this._spl1, 4 );
			this._spl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._spl1.Location = new System.Drawing.Point( 3, 47 );
			this._spl1.Name = "_spl1";
			this._spl1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// _spl1.Panel1
			// 
			this._spl1.Panel1.Controls.Add( this._tlpTraits );
			// 
			// _spl1.Panel2
			// 
			this._spl1.Panel2.Controls.Add( this._mtxTraits );
			this._spl1.Size = new System.Drawing.Size( 474, 250 );
			this._spl1.SplitterDistance = 109;
			this._spl1.TabIndex = 13;
			// 
			// _tlpTraits
			// 
			this._tlpTraits.ColumnCount = 2;
			this._tlpTraits.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
			this._tlpTraits.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
			this._tlpTraits.Controls.Add( this._ckbP2Traits, 0, 1 );
			this._tlpTraits.Controls.Add( this._ckbP1Traits, 1, 1 );
			this._tlpTraits.Controls.Add( this._lblP2Traits, 0, 0 );
			this._tlpTraits.Controls.Add( this._lblP1Traits, 1, 0 );
			this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpTraits.Location = new System.Drawing.Point( 0, 0 );
			this._tlpTraits.Name = "_tlpTraits";
			this._tlpTraits.RowCount = 2;
			this._tlpTraits.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlpTraits.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._tlpTraits.Size = new System.Drawing.Size( 474, 109 );
			this._tlpTraits.TabIndex = 0;
			// 
			// _ckbP2Traits
			// 
			this._ckbP2Traits.CheckOnClick = true;
			this._ckbP2Traits.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ckbP2Traits.FormattingEnabled = true;
			this._ckbP2Traits.IntegralHeight = false;
			this._ckbP2Traits.Location = new System.Drawing.Point( 3, 16 );
			this._ckbP2Traits.MinimumSize = new System.Drawing.Size( 0, 70 );
			this._ckbP2Traits.Name = "_ckbP2Traits";
			this._ckbP2Traits.Size = new System.Drawing.Size( 231, 90 );
			this._ckbP2Traits.TabIndex = 5;
			this._ckbP2Traits.SelectedIndexChanged += new System.EventHandler( this._ckbP2Traits_SelectedIndexChanged );
			this._ckbP2Traits.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this._ckbP2Traits_MouseDoubleClick );
			// 
			// _ckbP1Traits
			// 
			this._ckbP1Traits.CheckOnClick = true;
			this._ckbP1Traits.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ckbP1Traits.FormattingEnabled = true;
			this._ckbP1Traits.IntegralHeight = false;
			this._ckbP1Traits.Location = new System.Drawing.Point( 240, 16 );
			this._ckbP1Traits.MinimumSize = new System.Drawing.Size( 0, 70 );
			this._ckbP1Traits.Name = "_ckbP1Traits";
			this._ckbP1Traits.Size = new System.Drawing.Size( 231, 90 );
			this._ckbP1Traits.TabIndex = 4;
			this._ckbP1Traits.SelectedIndexChanged += new System.EventHandler( this._ckbP1Traits_SelectedIndexChanged );
			this._ckbP1Traits.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this._ckbP1Traits_MouseDoubleClick );
			// 
			// _lblP2Traits
			// 
			this._lblP2Traits.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblP2Traits.AutoSize = true;
			this._lblP2Traits.Location = new System.Drawing.Point( 3, 0 );
			this._lblP2Traits.Name = "_lblP2Traits";
			this._lblP2Traits.Size = new System.Drawing.Size( 49, 13 );
			this._lblP2Traits.TabIndex = 11;
			this._lblP2Traits.Text = "P2 Traits";
			// 
			// _lblP1Traits
			// 
			this._lblP1Traits.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblP1Traits.AutoSize = true;
			this._lblP1Traits.Location = new System.Drawing.Point( 240, 0 );
			this._lblP1Traits.Name = "_lblP1Traits";
			this._lblP1Traits.Size = new System.Drawing.Size( 49, 13 );
			this._lblP1Traits.TabIndex = 10;
			this._lblP1Traits.Text = "P1 Traits";
			// 
			// _mtxTraits
			// 
			this._mtxTraits.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mtxTraits.Location = new System.Drawing.Point( 0, 0 );
			this._mtxTraits.Name = "_mtxTraits";
			this._mtxTraits.Size = new System.Drawing.Size( 474, 137 );
			this._mtxTraits.TabIndex = 12;
			// 
			// _lblPopulation
			// 
			this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblPopulation.AutoSize = true;
			this._lblPopulation.Location = new System.Drawing.Point( 3, 4 );
			this._lblPopulation.Name = "_lblPopulation";
			this._lblPopulation.Size = new System.Drawing.Size( 111, 13 );
			this._lblPopulation.TabIndex = 0;
			this._lblPopulation.Text = "Secondary Population";
			// 
			// _lblPresence
			// 
			this._lblPresence.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblPresence.AutoSize = true;
			this._lblPresence.Location = new System.Drawing.Point( 123, 4 );
			this._lblPresence.Name = "_lblPresence";
			this._lblPresence.Size = new System.Drawing.Size( 91, 13 );
			this._lblPresence.TabIndex = 1;
			this._lblPresence.Text = "Zone of Influence";
			// 
			// _cbxPopulation
			// 
			this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
			this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxPopulation.FormattingEnabled = true;
			this._cbxPopulation.Location = new System.Drawing.Point( 3, 20 );
			this._cbxPopulation.Name = "_cbxPopulation";
			this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxPopulation.Size = new System.Drawing.Size( 114, 21 );
			this._cbxPopulation.TabIndex = 0;
			this._cbxPopulation.SelectionChangeCommitted += new System.EventHandler( this._cbxPopulation_SelectionChangeCommitted );
			this._cbxPopulation.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			this._cbxPopulation.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			// 
			// _cbxPresence
			// 
			this._cbxPresence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._cbxPresence.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxPresence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxPresence.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxPresence.FormattingEnabled = true;
			this._cbxPresence.Location = new System.Drawing.Point( 123, 20 );
			this._cbxPresence.Name = "_cbxPresence";
			this._cbxPresence.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxPresence.Size = new System.Drawing.Size( 114, 21 );
			this._cbxPresence.TabIndex = 1;
			this._cbxPresence.SelectionChangeCommitted += new System.EventHandler( this._cbxPresence_SelectionChangeCommitted );
			this._cbxPresence.Validated += new System.EventHandler( this._cbx_Validated );
			this._cbxPresence.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			this._cbxPresence.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			// 
			// _cbxColocation
			// 
			this._cbxColocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._cbxColocation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxColocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxColocation.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxColocation.FormattingEnabled = true;
			this._cbxColocation.Location = new System.Drawing.Point( 243, 20 );
			this._cbxColocation.Name = "_cbxColocation";
			this._cbxColocation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxColocation.Size = new System.Drawing.Size( 114, 21 );
			this._cbxColocation.TabIndex = 2;
			this._cbxColocation.SelectionChangeCommitted += new System.EventHandler( this._cbxColocation_SelectionChangeCommitted );
			this._cbxColocation.Validated += new System.EventHandler( this._cbx_Validated );
			this._cbxColocation.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			this._cbxColocation.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			// 
			// _lblColocationValue
			// 
			this._lblColocationValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblColocationValue.AutoSize = true;
			this._lblColocationValue.Location = new System.Drawing.Point( 243, 4 );
			this._lblColocationValue.Name = "_lblColocationValue";
			this._lblColocationValue.Size = new System.Drawing.Size( 76, 13 );
			this._lblColocationValue.TabIndex = 2;
			this._lblColocationValue.Text = "Influence Rule";
			// 
			// _lblColocationSeries
			// 
			this._lblColocationSeries.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblColocationSeries.AutoSize = true;
			this._lblColocationSeries.Location = new System.Drawing.Point( 363, 4 );
			this._lblColocationSeries.Name = "_lblColocationSeries";
			this._lblColocationSeries.Size = new System.Drawing.Size( 65, 13 );
			this._lblColocationSeries.TabIndex = 3;
			this._lblColocationSeries.Text = "Spatial Data";
			// 
			// _sdsColocationSeries
			// 
			this._sdsColocationSeries.AllowPopulationAsInput = false;
			this._sdsColocationSeries.AllowUnspecified = false;
			this._sdsColocationSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._sdsColocationSeries.EmptyStringText = ">>> None Selected <<<";
			this._sdsColocationSeries.Location = new System.Drawing.Point( 363, 20 );
			this._sdsColocationSeries.Name = "_sdsColocationSeries";
			this._sdsColocationSeries.Size = new System.Drawing.Size( 114, 21 );
			this._sdsColocationSeries.TabIndex = 3;
			this._sdsColocationSeries.TheScenario = null;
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
			// InteractionInstanceCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add( this._tlp1 );
			this.Name = "InteractionInstanceCtrl";
			this.Size = new System.Drawing.Size( 480, 300 );
			this._tlp1.ResumeLayout( false );
			this._tlp1.PerformLayout();
			this._spl1.Panel1.ResumeLayout( false );
			this._spl1.Panel2.ResumeLayout( false );
			this._spl1.ResumeLayout( false );
			this._tlpTraits.ResumeLayout( false );
			this._tlpTraits.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		public InteractionInstance CurrentInteractionInstance { get { return _curSrc; } }

		/// <summary>
		/// The primary population comes from the parent interaction. Without an instance or a
		/// parent, this returns an empty string.
		/// </summary>
		public string InteractionPopulationName {
			get {
				if ( _curSrc != null && _curSrc.Parent != null ) {
					return _curSrc.Parent.PopulationName;
				}
				return "";
			}
		}
		public string InstancePopulationName {
			get {
				if ( _curSrc != null ) {
					return _curSrc.PopulationName;
				}
				return "";
			}
		}

		/// <summary>
		/// Order matters here. The spatial data selector needs TheScenario before InitState and
		/// SetDataSource, and the matrix must be bound before UpdateState calls its
		/// UpdateInstancePopulation. The population list is refilled only when the interaction has
		/// a population, and it is filtered by that population's PopType.
		/// </summary>
		public override void SetDataSource( object src, params object[] pars ) {
			_curSrc = (InteractionInstance)src;
			PopParametersMgr pm = TheScenario.PopParams;
			if ( _primary.TheInteraction.Population != null ) _cbxPopulation.InitSelectionItems( pm.GetPopParametersNames( _primary.TheInteraction.Population.PopType ) );
			_cbxColocation.InitSelectionItems( typeof( InteractionColocationMode ) );
			_cbxPresence.InitSelectionItems( typeof( InteractionPresenceMode ) );
			_sdsColocationSeries.TheScenario = TheScenario;
			_sdsColocationSeries.InitState();
			_sdsColocationSeries.SetDataSource( _curSrc.ColocationSpatialData );

			_mtxTraits.SetDataSource( _curSrc );
			UpdateState();
		}
		public override void InitState() {
		}
		/// <summary>
		/// The P1 list is built from the interaction's primary population, and the P2 list from
		/// this instance's secondary population.
		/// </summary>
		public override void UpdateState() {
			if ( _curSrc == null ) return;
			_cbxPopulation.SetSelection( InstancePopulationName, true );
			_vtt.SetValidation( _cbxPopulation, _curSrc.ValidPopulation() );
			_cbxPresence.SetSelection( _curSrc.Presence );
			_cbxColocation.SetSelection( _curSrc.ColocationValue );
			_sdsColocationSeries.UpdateState();
			// The spatial data selector is usable only when the chosen colocation mode needs a
			// series.
			_sdsColocationSeries.Enabled = _curSrc.ColocationSeriesRequired;
			TraitsUpdateState( _ckbP1Traits, InteractionPopulationName, _curSrc.P1TraitsList );
			TraitsUpdateState( _ckbP2Traits, InstancePopulationName, _curSrc.P2TraitsList );
			_mtxTraits.UpdateInstancePopulation();
			RefreshInteractionTraitsText();
			RefreshInstanceTraitsText();
			RefreshInstanceTabText();
		}

		/// <summary>
		/// Clearing the items first means an unknown population leaves the list empty. Only traits
		/// the population defines are listed, so names in traitsUsed that it lacks are not shown.
		/// </summary>
		private void TraitsUpdateState( CheckedListBox ckb, string popName, IList<string> traitsUsed ) {
			ckb.Items.Clear();
			if ( _curSrc == null || !TheScenario.PopParams.Contains( popName ) ) return;
			PopParameters pop = TheScenario.PopParams[ popName ];
			ckb.BeginUpdate();
			foreach ( string s in pop.TraitsData.TraitNames ) {
				bool check = traitsUsed.Contains( s );
				ckb.Items.Add( s, check );
			}
			ckb.EndUpdate();
		}
		/// <summary>
		/// Replaces the stored list with the checked item texts, in list order.
		/// </summary>
		private void TraitsStateWriteback( CheckedListBox ckb, IList<string> traitsUsed ) {
			if ( _curSrc == null ) return;
			traitsUsed.Clear();
			foreach( object o in ckb.CheckedItems ) {
				traitsUsed.Add( o.ToString() );
			}
		}
		/// <summary>
		/// Compares the count, then membership. For example, checked {A,B} against stored {A,C}:
		/// the counts are equal, but B is missing from the stored list, so this returns true.
		/// </summary>
		private bool TraitsChanged( CheckedListBox ckb, IList<string> traitsUsed ) {
			if ( ckb.CheckedItems.Count != traitsUsed.Count ) return true;
			foreach ( object o in ckb.CheckedItems ) {
				if ( !traitsUsed.Contains( o.ToString() ) ) return true;
			}
			return false;
		}

		private void RefreshInteractionTraitsText() {
			const string template = "( Primary : Horizontal ) {0}";
			_lblP1Traits.Text = string.Format( template, InteractionPopulationName );
		}
		private void RefreshInstanceTraitsText() {
			const string template = "( Secondary : Veritcal ) {0}";
			_lblP2Traits.Text = string.Format( template, InstancePopulationName );
		}

		/// <summary>
		/// The tab caption follows the instance name only when this control sits directly in a
		/// TabPage.
		/// </summary>
		private void RefreshInstanceTabText() {
			if ( _curSrc != null && this.Parent is TabPage ) {
				Parent.Text = _curSrc.Name;
			}
		}

		/// <summary>
		/// Switching the secondary population drops its trait choices and all outcomes, since they
		/// were tied to the old population's traits. The P1 traits are kept.
		/// </summary>
		private void _cbxPopulation_SelectionChangeCommitted( object sender, EventArgs e ) {
			string s = _cbxPopulation.GetSelectionText();
			_curSrc.Population = _curSrc.Parent.TheScenario.PopParams[ s ];
			_curSrc.P2TraitsList.Clear();
			TraitsUpdateState( _ckbP2Traits, InstancePopulationName, _curSrc.P2TraitsList );
			_curSrc.Outcomes.Clear();
			_mtxTraits.UpdateInstancePopulation();
			RefreshInstanceTabText();
			_vtt.SetValidation( _cbxPopulation, _curSrc.ValidPopulation() );
		}
		private void _cbxPresence_SelectionChangeCommitted( object sender, EventArgs e ) {
			_curSrc.Presence = (InteractionPresenceMode)_cbxPresence.GetSelectionValue();
			_vtt.SetValidation( _cbxPresence, _curSrc.ValidPresence() );
		}
		private void _cbxColocation_SelectionChangeCommitted( object sender, EventArgs e ) {
			object o1 = _cbxColocation.GetSelectionValue();
			// With no selection, the mode falls back to the enum's default value.
			_curSrc.ColocationValue = o1 != null ? (InteractionColocationMode)o1 : default( InteractionColocationMode );
			_sdsColocationSeries.Enabled = _curSrc.ColocationSeriesRequired;
			_vtt.SetValidation( _cbxColocation, _curSrc.ValidColocationValue() );
		}

		/// <summary>
		/// Picks the validity check that matches the control that raised the event.
		/// </summary>
		private void _cbx_Validated( object sender, EventArgs e ) {
			if ( sender == null ) return;
			if ( sender == _cbxPresence ) _vtt.SetValidation( (DropDownEnumSelectorCtrl)sender, _curSrc.ValidPresence() );
			else if ( sender == _cbxColocation ) _vtt.SetValidation( (DropDownEnumSelectorCtrl)sender, _curSrc.ValidColocationValue() );
			else if ( sender == _sdsColocationSeries ) _vtt.SetValidation( (DropDownStringSelectorCtrl)sender, _curSrc.ValidColocationSeriesName() );
		}

		/// <summary>
		/// This runs on every selection change, so TraitsChanged filters out clicks that did not
		/// alter the checked set. A real change rewrites P1 traits, clears outcomes and refreshes
		/// the matrix's interaction-trait axis.
		/// </summary>
		private void _ckbP1Traits_SelectedIndexChanged( object sender, EventArgs e ) {
			if ( !TraitsChanged( _ckbP1Traits, _curSrc.P1TraitsList ) ) return;
			TraitsStateWriteback( _ckbP1Traits, _curSrc.P1TraitsList );
			_curSrc.Outcomes.Clear();
			_mtxTraits.UpdateInteractionTraits();
		}
		private void _ckbP2Traits_SelectedIndexChanged( object sender, EventArgs e ) {
			if ( !TraitsChanged( _ckbP2Traits, _curSrc.P2TraitsList ) ) return;
			TraitsStateWriteback( _ckbP2Traits, _curSrc.P2TraitsList );
			_curSrc.Outcomes.Clear();
			_mtxTraits.UpdateInstanceTraits();
		}
		/// <summary>
		/// Routes double-clicks through the same comparison so that any resulting check change is
		/// still written back.
		/// </summary>
		private void _ckbP1Traits_MouseDoubleClick( object sender, MouseEventArgs e ) {
			_ckbP1Traits_SelectedIndexChanged( sender, e );
		}
		private void _ckbP2Traits_MouseDoubleClick( object sender, MouseEventArgs e ) {
			_ckbP2Traits_SelectedIndexChanged( sender, e );
		}

		/// <summary>
		/// The tooltip is activated and shown only when the control has a non-empty validation
		/// message.
		/// </summary>
		private void validation_MouseEnter( object sender, EventArgs e ) {
			Control c = (Control)sender;
			string s = _vtt.GetToolTip( c );
			if ( s != "" ) {
				_vtt.Active = true;
				_vtt.Show( s, c );
			}
		}
		/// <summary>
		/// Deactivating on leave keeps the error tip from appearing except while hovering.
		/// </summary>
		private void validation_MouseLeave( object sender, EventArgs e ) {
			Control c = (Control)sender;
			if ( _vtt.Active ) _vtt.Hide( c );
			_vtt.Active = false;
		}

		protected override void OnLoad( EventArgs e ) {
			base.OnLoad( e );
		}

		protected override void OnEnter( EventArgs e ) {
			base.OnEnter( e );
		}

		/// <summary>
		/// This stays null until SetDataSource runs. The change handlers dereference it without a
		/// check, so binding must happen before user input.
		/// </summary>
		private InteractionInstance _curSrc;
		private InteractionCtrl _primary;
	}
}
