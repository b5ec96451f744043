/*
 * Builds a vertical stack of editor controls, one for each row of an updater function's parameter
 * table, and picks a checkbox, combobox or numeric editor from each parameter's type.
 * SetDataSource fills the stack, and OnLoad and OnResize then place the children top to bottom at
 * full width. All child labels are set to the widest width any child asks for. When one child
 * validates, the other children re-check their validation state, so parameters that depend on each
 * other stay consistent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    public class UpdaterFunctionParametersListCtrl : UserControl
    {
        private IContainer components;
        private UpdaterFunction _updater;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Name = "UpdaterFunctionParametersListCtrl";
            this.Size = new Size( 300, 150 );
            this.ResumeLayout( false );
        }

        public UpdaterFunctionParametersListCtrl()
        {
            InitializeComponent();
        }

        public void SetDataSource( UpdaterFunction updater )
        {
            _updater = updater;

            // create the UpdaterFunctionParameterCtrl for each updater parameter
            int lblRequiredWidth = System.Int32.MinValue;
            // The row index i is also the parameter index passed to GetParameterData and to each
            // child's SetDataSource, so children follow table row order.
            for ( int i=0; _updater.ParametersTable.Rows.Count != i ; ++i )
            {
                UpdaterFunctionParameterData paramData = _updater.GetParameterData( i );
                UserControl parameterCtrl;
                if ( paramData.Type == typeof( bool ) )
                {
                    // Only a bool whose texts are exactly "1" and "0" gets a checkbox; any other
                    // pair, such as "Yes"/"No", is shown as a two-item combobox.
                    if ( paramData.TrueText == "1" && paramData.FalseText == "0" )
                        parameterCtrl = new UpdaterFunctionParameterCkbCtrl();
                    else // just show a combobox with two options, the strings supplied in the parameter data
                        parameterCtrl = new UpdaterFunctionParameterCbxCtrl();
                }
                else if ( paramData.Type == typeof( string ) && paramData.HasValidStringPairs )
                {
                    parameterCtrl = new UpdaterFunctionParameterCbxCtrl();
                }
                else
                    parameterCtrl = new UpdaterFunctionParameterNumCtrl( paramData.Type == typeof( string ) );
                // Each editor type chosen above is used through this interface; the numeric editor
                // receives true when its parameter is a string without valid string pairs.
                IUpdaterFunctionParameterCtrl updaterFunctionParameterCtrl = parameterCtrl as IUpdaterFunctionParameterCtrl;
                updaterFunctionParameterCtrl.SetDataSource( _updater, i );
                // Keeps a running maximum; starting from Int32.MinValue lets the first child's
                // width always win, so widths 40, 75 and 60 leave 75.
                int minLblRequiredWidth = updaterFunctionParameterCtrl.GetLblRequiredWidth();
                if ( lblRequiredWidth < minLblRequiredWidth )
                    lblRequiredWidth = minLblRequiredWidth;

                this.Controls.Add( parameterCtrl );
                // The handler is attached per child so any child's validation can refresh its
                // siblings.
                parameterCtrl.Validated += new EventHandler( ctrl_Validated );
            }
            // update the label widths - we need to do this separately from above because multiple controls can adjust individual label widths
            foreach ( Control ctrl in this.Controls )
            {
                IUpdaterFunctionParameterCtrl updaterFunctionParameterCtrl = ctrl as IUpdaterFunctionParameterCtrl;
                if ( updaterFunctionParameterCtrl != null )
                    updaterFunctionParameterCtrl.SetLblRequestedWidth( lblRequiredWidth );
            }
        }

        public void UpdateState()
        {
            foreach ( Control ctrl in this.Controls )
            {
                IUpdaterFunctionParameterCtrl updaterFunctionParameterCtrl = ctrl as IUpdaterFunctionParameterCtrl;
                if ( updaterFunctionParameterCtrl != null )
                    updaterFunctionParameterCtrl.UpdateState();
            }
        }

        /// <summary>
        /// Adds up child heights only, so margins are not included, and keeps the current width.
        /// </summary>
        public Size GetDesiredSize()
        {
            int sizeY = 0;
            foreach ( Control ctrl in this.Controls )
            {
                sizeY += ctrl.Height;
            }
            return new Size( this.Width, sizeY );
        }

        private void AdjustCtrlLayout()
        {
            SuspendLayout();

            AnchorStyles anchorStyle = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Point nextLoc = new Point( 0, 0 );
            foreach ( Control ctrl in Controls )
            {
                ctrl.Location = nextLoc;
                ctrl.Size = new Size( Width, ctrl.Height );
                ctrl.Anchor = anchorStyle;
                // Each child starts below the previous one plus its vertical margin; a 25-pixel
                // child with 3-pixel top and bottom margins moves the next child down by 31.
                nextLoc.Y += ctrl.Height + ctrl.Margin.Vertical;
            }
            // Passing true runs the layout that was held back while the children were moved.
            ResumeLayout( true );
        }

        private void ctrl_Validated( object sender, EventArgs e )
        {
            // update other controls to represent wider changes
            IUpdaterFunctionParameterCtrl updaterFunctionParameterCtrl = sender as IUpdaterFunctionParameterCtrl;
            if ( updaterFunctionParameterCtrl != null )
            {
                foreach ( IUpdaterFunctionParameterCtrl ctrl in Controls )
                {
                    // The sender has already updated itself, so it is skipped.
                    if ( ctrl != updaterFunctionParameterCtrl ) // this control has already updated itself, so we only need to update others
                        ctrl.UpdateValidationState();
                }
            }
        }

        protected override void OnLoad( EventArgs e )
        {
            // Children are placed before the base raises Load, so handlers see the final
            // positions.
            AdjustCtrlLayout();
            base.OnLoad( e );
        }

        protected override void OnResize( EventArgs e )
        {
            base.OnResize( e );
            // Re-stacks the children so their widths follow the new control width.
            AdjustCtrlLayout();
        }
    }
}
