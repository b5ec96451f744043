/*
 * Wraps a Bitmap as a ViewerGDIGraphics drawing target. The Graphics is made from the image on
 * first use, and Dispose frees only that Graphics, not the bitmap.
 */
using System.Drawing;
using HexSimDomain;

namespace SpatialGraphics
{
    public class BitmapGDIGraphics : ViewerGDIGraphics, System.IDisposable
    {
        private Image _image;
        private Graphics _graphics;

        public override Graphics GraphicsObj
        {
            // One Graphics serves every draw call on this bitmap; Dispose releases it.
            get
            {
                if (_graphics == null) _graphics = Graphics.FromImage(_image);
                return _graphics;
            }
        }

        public Image TheImage
        {
            get { return _image; }
        }

        public BitmapGDIGraphics(Bitmap bmp)
        {
            _image = bmp;
        }

        public void Dispose()
        {
            if (_graphics != null) _graphics.Dispose();
            // Clearing the field means a later GraphicsObj access builds a new Graphics instead of
            // returning a disposed one.
            _graphics = null;
        }
    }
}
