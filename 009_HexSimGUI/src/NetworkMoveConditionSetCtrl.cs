/*
 * Hosts a tab control whose fixed default tab works as an add button, while every other tab holds
 * a NetworkMoveConditionDataListCtrl bound to one condition set of a NetworkMove. The selector
 * decides which collection of sets is used. SetDataSource stores the move and selector, and
 * UpdateState then rebuilds all tabs from the set count. A non-right click that leaves the default
 * tab selected, or its context menu item, appends a set and opens it. Right-clicking a conditions
 * tab offers removal. SetDataSource must run before UpdateState or any click, because both read
 * _curEv.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using HexSimDomain;

namespace HexSimGUI
{
  /// Tabbed editor for the condition sets of a network move event.
  public class NetworkMoveConditionSetCtrl : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.TabControl _tabCtrl;
    private System.Windows.Forms.TabPage _tabInstDefault;
    private System.Windows.Forms.ContextMenuStrip _ctxDefault;
    private System.Windows.Forms.ContextMenuStrip _ctxConditions;

    public System.Windows.Forms.Label _textField;

    // data sources
    private NetworkMove _curEv;
    /// <summary>
    /// Every call on _curEv passes this value, so the control edits only one collection, either
    /// branching or stopping sets.
    /// </summary>
    private NetworkMove.ConditionDataSelection _setsSelector;

// =============================================================
    protected override void Dispose( bool disposing )
    {
      // components owns both context menus, so disposing it releases them.
      if( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      this._tabCtrl = new System.Windows.Forms.TabControl();
      this._tabInstDefault = new System.Windows.Forms.TabPage();
      this._textField = new System.Windows.Forms.Label();
      this._ctxDefault = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._ctxConditions = new System.Windows.Forms.ContextMenuStrip(this.components);

      this._tabCtrl.SuspendLayout();
      this._tabInstDefault.SuspendLayout();
      this.SuspendLayout();

      this._tabCtrl.Controls.Add(this._tabInstDefault);
      this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tabCtrl.Location = new System.Drawing.Point(0, 0);
      this._tabCtrl.Name = "_tabCtrl";
      this._tabCtrl.SelectedIndex = 0;
      this._tabCtrl.Size = new System.Drawing.Size(400, 300);
      this._tabCtrl.TabIndex = 0;
      this._tabCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler( this.tabCtrl_MouseUp );

      this._tabInstDefault.Controls.Add(this._textField);
      this._tabInstDefault.Location = new System.Drawing.Point(4, 25);
      this._tabInstDefault.Name = "_tabInstDefault";
      this._tabInstDefault.Padding = new System.Windows.Forms.Padding(3);
      this._tabInstDefault.Size = new System.Drawing.Size(392, 271);
      this._tabInstDefault.TabIndex = 0;
      this._tabInstDefault.Text = "[ New Tab ]";
      this._tabInstDefault.UseVisualStyleBackColor = true;

      this._textField.Location = new System.Drawing.Point(10, 20);
      this._textField.Name = "_textField";
      this._textField.Size = new System.Drawing.Size(354, 66);
      this._textField.TabIndex = 0;
      this._textField.Text = "label1";

      this._ctxDefault.Name = "_ctxDefault";
      this._ctxDefault.Size = new System.Drawing.Size(61, 4);

      this._ctxConditions.Name = "_ctxConditions";
      this._ctxConditions.Size = new System.Drawing.Size(61, 4);

      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this._tabCtrl);
      this.Name = "NetworkMoveConditionSetCtrl";
      this.Size = new System.Drawing.Size(400, 300);

      this._tabCtrl.ResumeLayout(false);
      this._tabInstDefault.ResumeLayout(false);
      this.ResumeLayout(false);
    }

// =============================================================
    public NetworkMoveConditionSetCtrl()
    {
      InitializeComponent();
      InitializeDefaultCtx();
      InitializeConditionsCtx();
    }

    public void SetDataSource( NetworkMove curEv, NetworkMove.ConditionDataSelection setsSelector )
    {
      _curEv = curEv;
      _setsSelector = setsSelector;
      UpdateState();
    }

    public void UpdateState()
    {
      // The selection is saved before the tabs are cleared. When no tab exists it is -1, which is
      // clamped to 0, the default tab.
      int iSelected = _tabCtrl.SelectedIndex;

      if( iSelected < 0 )
        iSelected = 0;

      // If the selector matches neither value, the label keeps its previous text.
      if( _setsSelector == NetworkMove.ConditionDataSelection.Condition )
        _textField.Text = "Click  [New Tab]  to add a set of branching conditions.";
      else if( _setsSelector == NetworkMove.ConditionDataSelection.EndCondition )
        _textField.Text = "Click  [New Tab]  to add a set of stopping conditions.";

      _tabCtrl.SuspendLayout();
      // Re-adding the default tab first keeps it at index 0, so tab i shows set i-1. For example,
      // 3 sets give 4 tabs, with the third set at index 3.
      _tabCtrl.TabPages.Clear();
      _tabCtrl.TabPages.Add( _tabInstDefault );

      int cCondSets = _curEv.GetConditionSetsCount( _setsSelector );

      for( int i = 0; i < cCondSets; i++ )
        AddConditionsTab( i );

      // if there was nothing selected, select the first conditions tab.

      if( iSelected == 0 && _tabCtrl.TabPages.Count > 1 )
        iSelected = 1;

      // If the default tab was selected and at least one set exists, selection has moved to the
      // first set.
      _tabCtrl.SelectedIndex = iSelected;
      _tabCtrl.ResumeLayout();
    }

    private TabPage AddNewConditionsTab()
    {
      // AddConditionSet returns the index of the new set, and the new tab is bound to that index.
      int iAdd = _curEv.AddConditionSet( _setsSelector );
      return AddConditionsTab( iAdd );
    }

    private TabPage AddConditionsTab( int iSet )
    {
      // All conditions tabs share this title and differ only by position.
      string sTitle = "Conditions";
      TabPage tpNew = new TabPage( sTitle );

      NetworkMoveConditionDataListCtrl ctrl = new NetworkMoveConditionDataListCtrl();
      // The set index is fixed when the tab is created, which is why deletion rebuilds every tab.
      ctrl.SetDataSource( iSet, _curEv, _setsSelector );
      ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
      tpNew.Controls.Add( ctrl );

      _tabCtrl.TabPages.Add( tpNew );

      return tpNew;
    }

    private void tabCtrl_MouseUp( object sender, MouseEventArgs e )
    {
      if( e.Button == MouseButtons.Right )  // open the options menu
      {
        // MouseUp supplies only a point, so each tab header is hit-tested.
        for( int i = 0; i < _tabCtrl.TabCount; i++ )
        {
          Rectangle r = _tabCtrl.GetTabRect( i );
          if( r.Contains( e.Location ) )
          {
            Point p = r.Location;
            // The menu opens just below the clicked header.
            p.Offset( 0, r.Height );

            if( _tabCtrl.TabPages[i] == _tabInstDefault )
            {
              _ctxDefault.Show( _tabCtrl, p );
            }
            else
            {
              // The tab is selected first because the delete handler acts on SelectedIndex.
              _tabCtrl.SelectedIndex = i;
              _ctxConditions.Show( _tabCtrl, p );
            }

            return;
          }
        }
      }
      else  // --- clicking the default tab adds a new set of conditions
      {
        // Selection has already changed by mouse-up, so clicking the default tab lands here. The
        // new tab then takes the selection.
        if( _tabCtrl.SelectedTab == _tabInstDefault )
        {
          _tabCtrl.SuspendLayout();

          _tabCtrl.SelectedTab = AddNewConditionsTab();

          _tabCtrl.ResumeLayout();
        }
      }
    }

    private void InitializeDefaultCtx()
    {
      this._ctxDefault.Items.Clear();

      // Add
      ToolStripMenuItem tsmiAdd = new ToolStripMenuItem();
      tsmiAdd.Name = "_ctxDefaultAdd";
      tsmiAdd.Text = "Add a New Set of Conditions";
      tsmiAdd.Click += new EventHandler( ctxDefaultAdd_Click );

      _ctxDefault.Items.Add( tsmiAdd );
    }

    private void ctxDefaultAdd_Click( object sender, EventArgs e )
    {
      _tabCtrl.SelectedTab = AddNewConditionsTab();
    }

    private void InitializeConditionsCtx()
    {
      this._ctxConditions.Items.Clear();

      // Delete
      ToolStripMenuItem tsmiDelete = new ToolStripMenuItem();
      tsmiDelete.Name = "_ctxConditionsDelete";
      tsmiDelete.Text = "Remove this Set of Conditions";
      tsmiDelete.Click += new EventHandler( ctxConditionsDelete_Click );

      this._ctxConditions.Items.Add( tsmiDelete );
    }

    private void ctxConditionsAdd_Click( object sender, EventArgs e )
    {
      _tabCtrl.SelectedTab = AddNewConditionsTab();
    }

    private void ctxConditionsDelete_Click( object sender, EventArgs e )
    {
      int iSel = _tabCtrl.SelectedIndex;

      // Index 0 is the default tab, which has no set, so it is never removed. Tab iSel holds set
      // iSel-1.
      if( iSel > 0 )
      {
        _curEv.RemoveConditionSet( iSel - 1, _setsSelector );

        _tabCtrl.TabPages.RemoveAt( iSel );

        // If the last tab was removed, step back one. For example, with 3 sets, deleting index 3
        // leaves 3 tabs, so the selection becomes 2.
        if( iSel >= _tabCtrl.TabCount )
          iSel--;

        _tabCtrl.SelectedIndex = iSel;

        // Rebuild the remaining tabs so each one refers to its current set index.
        UpdateState();
      }
    }
  }
}
