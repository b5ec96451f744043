/*
 * Shows a trait-stratification selector beside an updater-function list in a split panel, both
 * bound by SetDataSource to one Accumulate event and group index. UpdateState refreshes both only
 * once that call has set the event; column validation goes to the list alone.
 */
using System.Drawing;
using System.Windows.Forms;
using HSGUI = HexSimGUI;
using HS = HexSimDomain;

namespace HexSimGUI
{
	public class StratifiedUpdaterFunctionsListCtrl : UserControl, IHaveColumnValidation
	{
		private HexSimDomain.Accumulate _curEv;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer _spl;
		private TraitAndCombinationSelectorCtrl _tacCtrl;
		private UpdaterFunctionListCtrl _ufListCtrl;
		/// <summary>
		/// Passes straight through to the list, so setting it later does not re-stratify the
		/// selector.
		/// </summary>
		public int IGroup
		{
			get{return _ufListCtrl.IGroup;}
			set{_ufListCtrl.IGroup = value;}
		}

		public StratifiedUpdaterFunctionsListCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public void SetDataSource(HS.Accumulate curEv, int iGroup)
		{
			_curEv = curEv;
			_tacCtrl.SetDataSource(_curEv.GetTraitStratification(iGroup));
			// The cast reaches TheScenario, which the list needs along with the event and group.
			_ufListCtrl.SetDataSource(((HS.HexSimEvent)_curEv).TheScenario, _curEv, iGroup);
		}
		public void UpdateState()
		{
			if(null == _curEv) return;
			_tacCtrl.UpdateState();
			_ufListCtrl.UpdateState();
		}
		#region IHaveColumnValidation Members

		public void UpdateColumnValidation()
		{
			((IHaveColumnValidation)_ufListCtrl).UpdateColumnValidation();
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._spl = new System.Windows.Forms.SplitContainer();
			this._tacCtrl = new TraitAndCombinationSelectorCtrl();
			this._ufListCtrl = new UpdaterFunctionListCtrl();
			this._spl.Panel1.SuspendLayout();
			this._spl.Panel2.SuspendLayout();
			this._spl.SuspendLayout();
			this.SuspendLayout();
			// 
			// _spl
			// 
			this._spl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._spl.Location = new System.Drawing.Point(0, 0);
			this._spl.Name = "_spl";
			// 
			// _spl.Panel1
			// 
			this._spl.Panel1.Controls.Add(this._tacCtrl);
			// 
			// _spl.Panel2
			// 
			this._spl.Panel2.Controls.Add(this._ufListCtrl);
			this._spl.Size = new System.Drawing.Size(340, 240);
			this._spl.SplitterDistance = 170;
			this._spl.SplitterWidth = 8;
			this._spl.TabIndex = 0;
			// 
			// _tacCtrl
			// 
			this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tacCtrl.Location = new System.Drawing.Point(0, 0);
			this._tacCtrl.Name = "_tacCtrl";
			this._tacCtrl.Size = new System.Drawing.Size(170, 240);
			this._tacCtrl.TabIndex = 0;
			// 
			// _ufListCtrl
			// 
			this._ufListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ufListCtrl.Location = new System.Drawing.Point(0, 0);
			this._ufListCtrl.Name = "_ufListCtrl";
			this._ufListCtrl.Size = new System.Drawing.Size(162, 240);
			this._ufListCtrl.TabIndex = 0;
			// 
			// StratifiedUpdaterFunctionsListCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._spl);
			this.Name = "StratifiedUpdaterFunctionsListCtrl";
			this.Size = new System.Drawing.Size(340, 240);
			this._spl.Panel1.ResumeLayout(false);
			this._spl.Panel2.ResumeLayout(false);
			this._spl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
