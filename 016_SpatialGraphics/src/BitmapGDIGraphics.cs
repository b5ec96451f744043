using System.Drawing;
using HexSimDomain;

namespace SpatialGraphics
{
    /// <summary>
    /// Wraps a bitmap so viewer drawing code can render off screen.
    /// </summary>
    public class BitmapGDIGraphics : ViewerGDIGraphics
    {
        private Image _image;

        public override Graphics GraphicsObj
        {
            // Each call creates a new Graphics, which the caller must dispose.
            get { return Graphics.FromImage(_image); }
        }

        public Image TheImage
        {
            get { return _image; }
        }

        public BitmapGDIGraphics(Bitmap bmp)
        {
            _image = bmp;
        }
    }
}
