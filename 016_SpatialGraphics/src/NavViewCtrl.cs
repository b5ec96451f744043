namespace SpatialGraphics {
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// The NavViewCtrl class is a Windows navigation display control
    /// with a fixed client size.
    /// </summary>
    public class NavViewCtrl : System.Windows.Forms.Control {

        private readonly Size _fitSize = new Size(300, 300);

        /// <summary>
        /// Construct a double-buffered navigation control of a fixed size.
        /// </summary>
        public NavViewCtrl() {
            // InitializeComponent must run first so the components container exists before Dispose
            // can reach it.
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Layout is suspended so setting ClientSize and MaximumSize together triggers a single
            // layout pass.
            SuspendLayout();
            ClientSize = _fitSize;
            // Capping MaximumSize at the fit size keeps a parent layout from stretching the
            // control beyond 300 by 300.
            MaximumSize = _fitSize;
            ResumeLayout();
           
        }

#region Disposal
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Only an explicit dispose releases the designer container; a finalizer pass leaves
            // managed objects alone.
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
#endregion

#region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
#endregion
    }
}
