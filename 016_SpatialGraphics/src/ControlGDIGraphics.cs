/*
 * Draws on a GridViewCtrl's surface by handing the inherited drawing methods a Graphics created
 * from that control.
 */
using System.Drawing;

namespace SpatialGraphics
{
    public class ControlGDIGraphics : ViewerGDIGraphics
    {
        GridViewCtrl _ctrl;
        Graphics _graphics;

        public override Graphics GraphicsObj => _graphics;

        public ControlGDIGraphics(GridViewCtrl ctrl)
        {
            _ctrl = ctrl;
            _graphics = _ctrl.CreateGraphics();
        }

        /// <summary>
        /// Replaces the held Graphics with a new one from the control.
        /// </summary>
        public override void Reset()
        {
            _graphics = _ctrl.CreateGraphics();
        }
    }
}
