/*
 * Declares the dialog's control fields and the event being edited, and disposes the designer's
 * component container along with the form.
 */
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
	/// <summary>
	/// Dialog for editing the trigger settings of a simulation event.
	/// </summary>
	public partial class HexSimEventTriggersDialog : Form
	{
		//UI CONTROLS----------------------
		private System.ComponentModel.IContainer components;
		

		//control holders
		private System.Windows.Forms.TableLayoutPanel _tlp;
		//controls
		private System.Windows.Forms.TextBox _tbxEventName;
		
		private System.Windows.Forms.CheckBox _ckbTriggersOnce;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		
		private System.Windows.Forms.Label _lblStartStep;
		private System.Windows.Forms.CheckBox _ckbStopStep;
		private System.Windows.Forms.CheckBox _ckbPeriod;

		private NumIntBox _nbxPeriod;
		private NumIntBox _nbxStopStep;
		private NumIntBox _nbxStartStep;

		/// <summary>
		/// Holds each numeric box's validation message, shown on hover by validation_MouseEnter.
		/// </summary>
		private ValidationToolTip _vtt;
		private NumIntBox _nbxPeriodSteps;
		private System.Windows.Forms.CheckBox _ckbPeriodSteps;

		/// <summary>
		/// Set only when the dialog opens with an event; while it is null, every validator passes.
		/// </summary>
		private HexSimEvent _ev;
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// The container owns _vtt, so disposing it also releases the tooltip.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
