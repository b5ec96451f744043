/*
 * Shows an AccumulatorInfoCtrl for one accumulator in a resizable tool window with OK and Cancel
 * buttons. SetDataSource passes the info and the population's accumulator collection on to the
 * control. The control writes edits into the info object as they are made, so the buttons only set
 * DialogResult.
 */
#region Using statements
using System;
using System.Windows.Forms;
using System.Drawing;

using HexSimGUIUtils;
using HexSimDomain;
#endregion

namespace HexSimGUI
{
	public partial class AccumulatorDialog : Form
	{
		#region Member Data
		private Accumulators _curAccumulators;
		private AccumulatorInfo _curInfo;
		#endregion
		
		public AccumulatorDialog()
		{
			InitializeComponent();
			// The designed size becomes the smallest size, so shrinking the window cannot squeeze
			// the control below its layout.
			MinimumSize = this.Size;
		}
		
		#region interface
		public void SetDataSource( AccumulatorInfo info, PopParameters pop )
		{
			_curAccumulators = pop.AccumulatorData;
			_curInfo = info;
			
			// The whole accumulator collection is handed over so the control can check a new name
			// against the other accumulators.
			_accumCtrl.SetDataSource( _curInfo, _curAccumulators );
		}
		#endregion
		
		#region Button handlers
		void _btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
		
		void _btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}	
		#endregion
		
		#region overridden methods
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}
		
		protected override void OnEnter(EventArgs e)
		{
			// This forces the validation to update even when
			// the user clicks OK
			this.ValidateChildren();
			// Validation runs before the base handler.
			base.OnEnter(e);
		}

		#endregion
	}
}
