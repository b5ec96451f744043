/*
 * Edits one AccumulatorInfo through a name box, optional minimum and maximum number boxes, a
 * checklist of the parent population's traits and a grid with one row of lower and upper bounds
 * per AccumulatorBounds. SetDataSource stores the info and the collection, then UpdateState fills
 * every control from the info. Each handler writes its change straight into _curInfo, then
 * rebuilds the grid and refreshes the error tool tips. When lists are refilled from code, their
 * change handlers are unhooked first, so filling them does not write back into _curInfo.
 */
#region Using statements
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using HexSimDomain;
using HexSimGUIUtils;
#endregion

namespace HexSimGUI
{
	public partial class AccumulatorInfoCtrl : UserControl
	{
		#region Member Data
		/// <summary>
		/// Edited in place by every handler; the control keeps no separate copy.
		/// </summary>
		private AccumulatorInfo _curInfo;
		/// <summary>
		/// Used here only to check that a new name is allowed.
		/// </summary>
		private Accumulators _curAccumulators;
		#endregion
		
		#region Object Lifecycle
		public AccumulatorInfoCtrl()
		{
			InitializeComponent();
			// Replaces the designer columns with columns named "Lower" and "Upper"; the grid
			// handlers look cells up by these names.
			ConfigureDgv();
		}
		
		public void SetDataSource( AccumulatorInfo curInfo, Accumulators curAccumulators ) 
		{
			_curInfo = curInfo;
			_curAccumulators = curAccumulators;
			_curInfo.ForceTraitCombinationNamesUpdate();

			UpdateState( _curInfo );
		}
		#endregion
		
		#region Interface
		#endregion
		
		#region Implementation
		private void ConfigureDgv()
		{
			_dgv.ShowRowErrors = true;
			
			_dgv.Columns.Clear();
			
			DataGridViewColumn tmpCol = new DataGridViewTextBoxColumn();
			tmpCol.DataPropertyName = "Lower";
			tmpCol.Name = "Lower";
			tmpCol.HeaderText = "Lower";
			// Text that does not parse as float raises DataError, which _dgv_DataError handles.
			tmpCol.ValueType = typeof( float );
			tmpCol.SortMode = DataGridViewColumnSortMode.NotSortable;
			tmpCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			tmpCol.FillWeight = 50;
			_dgv.Columns.Add( tmpCol );

			tmpCol = new DataGridViewTextBoxColumn();
			tmpCol.DataPropertyName = "Upper";
			tmpCol.Name = "Upper";
			tmpCol.HeaderText = "Upper";
			tmpCol.ValueType = typeof( float );
			tmpCol.SortMode = DataGridViewColumnSortMode.NotSortable;
			tmpCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			tmpCol.FillWeight = 50;
			_dgv.Columns.Add( tmpCol );
		}
		
		private void UpdateState( AccumulatorInfo info )
		{	
			_tbxName.Text = info.Name;

			// Setting Checked can raise CheckedChanged, whose handler writes the same value back
			// and rebuilds the grid.
			_ckbUseMinimum.Checked = _curInfo.UseMinimum;
			_ckbUseMaximum.Checked = _curInfo.UseMaximum;

			_nbxMinimum.Number = _curInfo.Minimum;
			ToggleMinimumControls( _curInfo.UseMinimum );

			_nbxMaximum.Number = _curInfo.Maximum;
			ToggleMaxiumControls( _curInfo.UseMaximum );

			_vtt.SetValidation( _nbxMinimum, _curInfo.ValidMinimum() );
			_vtt.SetValidation( _nbxMaximum, _curInfo.ValidMaximum() );
			
			UpdateTraitsSelectorState();
			UpdateDgvState();
		}
		
		private void UpdateTraitsSelectorState()
		{
			// Without this, each checked Items.Add would raise ItemCheck and reset the traits and
			// bounds on the info.
			_ckbTraits.ItemCheck -= _ckbTraits_ItemCheck;
			
			_ckbTraits.Items.Clear();
			foreach ( string name in _curInfo.Parent.Population.TraitsData.TraitNames )
			{
				_ckbTraits.Items.Add( name, _curInfo.Traits.Contains(name) );
			}
			
			_ckbTraits.ItemCheck += _ckbTraits_ItemCheck;
		}
		
		private void UpdateDgvState()
		{
			// Rows.Add raises RowsAdded, which reads _curInfo.Bounds by row index, so grid row i
			// must stay Bounds[i].
			_dgv.CellValidated -= _dgv_CellValidated;
			
			_dgv.Rows.Clear();
			
			foreach ( AccumulatorBounds bound in _curInfo.Bounds )
			{
				_dgv.Rows.Add( new object[] {bound.Lower, bound.Upper} );
			}
			
			// With 2 bounds row 1 stays visible; with 3 or more it is hidden.
			ToggleDgvBirthsRow( _curInfo.Bounds.Count < 3 );

			_dgv.CellValidated += _dgv_CellValidated;			
		}
		
		private void ToggleDgvBirthsRow( bool visible )
		{
			// With fewer than 2 rows there is no row 1 to hide.
			if ( _dgv.Rows.Count > 1 )
			{
				_dgv.Rows[1].Visible = visible;
			}
		}
		#endregion

		#region Control EventHandlers
		#region Name Handling
		void _tbxName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string name = _tbxName.Text.Trim();
			// A blank or all-space name puts the old name back, selects it, and cancels so focus
			// stays in the box.
			if ( name == "" )
			{
				_tbxName.Text = _curInfo.Name;
				_tbxName.Select( 0, _tbxName.Text.Length );
				e.Cancel = true;
				return;
			}
			
			if ( name != _curInfo.Name ) // do not validate existing name
			{
				// The result tests false when the name is refused and carries the reason in Text.
				MethodResult r = _curAccumulators.IsValidNewName( name );
				if ( !r )
				{
					_tbxName.Text = _curInfo.Name;
					MessageBox.Show( r.Text, "Invalid Accumulator Name", 
					                 MessageBoxButtons.OK, MessageBoxIcon.Error );
					e.Cancel = true;
				}
			}
		}

		void _tbxName_Validated( object sender, System.EventArgs e )
		{
			// This runs only when Validating was not cancelled, so the name is non-empty and
			// either unchanged or accepted.
			string name = _tbxName.Text.Trim();
			if ( name != _curInfo.Name )
			{
				_curInfo.Name = name;
			}
		}
		#endregion
		
		#region Bound Handling
		void _ckbUseMinimum_CheckedChanged(object sender, System.EventArgs e)
		{
			_curInfo.UseMinimum = _ckbUseMinimum.Checked;
			
			ToggleMinimumControls( _curInfo.UseMinimum );
			UpdateDgvState();	
			
			_vtt.SetValidation( _nbxMinimum, _curInfo.ValidMinimum() );
			_vtt.SetValidation( _nbxMaximum, _curInfo.ValidMaximum() );
		}
		
		void _nbxMinimum_Validated(object sender, System.EventArgs e)
		{
			// The box's number is narrowed to float for the info.
			_curInfo.Minimum = (float)_nbxMinimum.Number;
			// Rebuilding reruns RowsAdded, which recomputes every row's error text against the new
			// limit.
			UpdateDgvState();

			_vtt.SetValidation( _nbxMinimum, _curInfo.ValidMinimum() );
			_vtt.SetValidation( _nbxMaximum, _curInfo.ValidMaximum() );	
		}
		
		private void ToggleMinimumControls( bool useMinimum )
		{
			_nbxMinimum.Enabled = _curInfo.UseMinimum;
			// A space as the password character shows each digit as a blank, so a disabled box
			// looks empty; '\0' shows the text normally.
			_nbxMinimum.PasswordChar = _curInfo.UseMinimum ? '\0' : ' ';
		}

		void _ckbUseMaximum_CheckedChanged(object sender, System.EventArgs e)
		{
			_curInfo.UseMaximum = _ckbUseMaximum.Checked;

			ToggleMaxiumControls( _curInfo.UseMaximum );
			UpdateDgvState();	
			
			_vtt.SetValidation( _nbxMinimum, _curInfo.ValidMinimum() );
			_vtt.SetValidation( _nbxMaximum, _curInfo.ValidMaximum() );
		}
		
		void _nbxMaximum_Validated(object sender, System.EventArgs e)
		{
			_curInfo.Maximum = (float)_nbxMaximum.Number;
			UpdateDgvState();

			_vtt.SetValidation( _nbxMinimum, _curInfo.ValidMinimum() );
			_vtt.SetValidation( _nbxMaximum, _curInfo.ValidMaximum() );						
		}
		
		private void ToggleMaxiumControls( bool useMaximum )
		{
			_nbxMaximum.Enabled = _curInfo.UseMaximum;
			_nbxMaximum.PasswordChar = _curInfo.UseMaximum ? '\0' : ' ';
		}
		#endregion
		
		#region Traits Managmenet
		void _ckbTraits_ItemCheck( object sender, ItemCheckEventArgs e )
		{
			// ItemCheck fires before the state changes; a call that changes nothing is ignored.
			if ( e.CurrentValue == e.NewValue )
			{
				return;
			}
			
			// GetItemChecked still returns the old state for e.Index, so that item uses NewValue.
			// Example: with A checked, checking C yields [A, C].
			List<string> items = new List<string>();
			for( int i = 0; i < _ckbTraits.Items.Count; i++ )
			{
				if ( i == e.Index )
				{
					if ( e.NewValue == CheckState.Checked )
					{
						items.Add( (string)_ckbTraits.Items[i] );
					}
				}
				else
				{
					if ( _ckbTraits.GetItemChecked( i ) )
					{
						items.Add( (string)_ckbTraits.Items[i] );
					}
				}
			}
			
			_curInfo.SetTraitsAndTraitCombinationBounds( items );
			
			// The trait set changes the bounds list, so the rows are built again.
			UpdateDgvState();			
		}
		#endregion

		#region Bounds Data Handling
		void _dgv_CellValidated( object sender, DataGridViewCellEventArgs e )
		{
			DataGridViewCell cell = _dgv[e.ColumnIndex, e.RowIndex];
			AccumulatorBounds bounds = _curInfo.Bounds[cell.RowIndex];
			
			if ( cell.OwningColumn.Name == "Lower" )
			{
				// The edited text, since Mono raises this event before the edit is committed.
				string valueText = cell.EditedFormattedValue.ToString();
				float value;
				
				bool done = float.TryParse( valueText, out value );
				// On a parse failure the bounds are left unchanged and the relative check is
				// skipped.
				if ( !done )
				{
					cell.OwningRow.ErrorText = "Invalid Lower Bound";
					return;
				}
				
				bounds.Lower = value;
				cell.ErrorText = _curInfo.ValidLowerBounds( cell.RowIndex ).Text;
			}
			
			if ( cell.OwningColumn.Name == "Upper" )
			{
				string valueText = cell.EditedFormattedValue.ToString();
				float value;
				
				bool done = float.TryParse( valueText, out value );
				if ( !done )
				{
					cell.OwningRow.ErrorText = "Invalid Upper Bound";
					return;
				}
				
				bounds.Upper = value;
				cell.ErrorText = _curInfo.ValidUpperBounds( cell.RowIndex ).Text;
			}
			
			// This replaces any earlier row error text, including a parse message from a previous
			// edit.
			cell.OwningRow.ErrorText = bounds.ValidRelativeBounds().Text;
		}
		
		void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
        	// The exception is not thrown, and CancelEdit reverts the cell to its previous value.
        	e.ThrowException = false;
			_dgv.CancelEdit();
		}
		
		
		void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			for ( int i = 0; i < e.RowCount; i++ )
			{
				// The grid can report a batch of rows; row e.RowIndex + i matches
				// Bounds[e.RowIndex + i].
				int rowIndex = e.RowIndex + i;
				DataGridViewRow row = _dgv.Rows[rowIndex];
				AccumulatorBounds bounds = _curInfo.Bounds[rowIndex];
				row.HeaderCell.Value = bounds.Name;
				
				row.Cells["Lower"].ErrorText = _curInfo.ValidLowerBounds( rowIndex ).Text;
				row.Cells["Upper"].ErrorText = _curInfo.ValidUpperBounds( rowIndex ).Text;				
				row.ErrorText = bounds.ValidRelativeBounds().Text;
				
				if ( rowIndex == 0 )
				{
					// Row 0 is tinted Wheat while any parent trait is selected and uses the
					// default color otherwise.
					Color color = ( _curInfo.Traits.Count > 0 ? Color.Wheat : _dgv.DefaultCellStyle.BackColor );
					row.Cells["Lower"].Style.BackColor = color;
					row.Cells["Upper"].Style.BackColor = color;
				}
			}
		}
		#endregion
		
		#region cell context menu
		void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Header cells report index -1, so only a right click on a data cell makes that cell
			// the only selection.
			if ( e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1 )
			{
				_dgv.ClearSelection();
				_dgv[e.ColumnIndex, e.RowIndex].Selected = true;
			}		
		}
		#endregion
		
		#region tooltip management
		// Makes the tool tips disappear quickly in case they 
		// interfere with the mouse as it moves around.
		void validation_MouseEnter(object sender, EventArgs e)
		{
			Control ctrl = (Control)sender;
			string error = _vtt.GetToolTip( ctrl );
			// An empty tool tip means no error is set for this box.
			if ( error != "" )
			{
				// The tool tip stays inactive except while the mouse is over a box with an error;
				// MouseLeave hides it and makes it inactive again.
				_vtt.Active = true;
				_vtt.Show( error, ctrl );
			}
		}

		void validation_MouseLeave(object sender, EventArgs e)
		{
			Control ctrl = (Control)sender;
			if ( _vtt.Active )
			{
				_vtt.Hide( ctrl );
			}

			_vtt.Active = false;
		}	
		#endregion
		#endregion
		
		#region Overridden Methods
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);		
		}
		#endregion
	}
}
