namespace SpatialGraphics {
    using System.Windows.Forms;

    /// <summary>
    /// The GridViewCtrl class is the surface of the main hexagon view. GridGraphics paints it;
    /// the arrow keys reach its KeyDown so the view can be scrolled with them.
    /// </summary>
    public class GridViewCtrl : System.Windows.Forms.Control {

        /// <summary>
        /// Construct a double-buffered, focusable grid view control.
        /// </summary>
        public GridViewCtrl() {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// A plain control hands the arrow keys to focus navigation; here they are input keys.
        /// </summary>
        protected override bool IsInputKey(Keys keyData) {
            switch (keyData & Keys.KeyCode) {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// A click gives the view the focus, so the keys that follow reach it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
