/*
 * Draws a stream network onto a bitmap through one SqrGridGraphics built with a 1000 by 1000 size.
 * InitDisplay must run first. Until it creates that renderer, every setter is ignored, the network
 * and bin getters return null, and GetHexId returns 0. Display settings and habitat data pass
 * straight to the renderer. UpdateBitmap rebuilds the cached bitmap, and DrawBitmap copies it onto
 * a Graphics at (1,1), leaving a one-pixel border.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using HexSimDomain;

namespace SpatialGraphics
{
    public class NetworkGraphics : IDisposable
    {
        private SqrGridGraphics _sgg;
        private Bitmap _bmp;
        private readonly Size _fitSize = new Size(1000, 1000);

        public SortedList<uint, Color> ColorList
        {
            set
            {
                if (_sgg != null) { _sgg.ColorList = value; }
            }
        }

        public IColorMap ColorMap
        {
            set
            {
                if (_sgg != null) { _sgg.ColorMap = value; }
            }
        }

        public SortedList<uint, uint> GroupList
        {
            set
            {
                if (_sgg != null) { _sgg.GroupList = value; }
            }
        }


        public StreamNetwork Network
        {
            get { if (_sgg != null && _sgg.Network != null) { return _sgg.Network; } else { return null; } }
            set { if (_sgg != null) { _sgg.Network = value; } }
        }

        public int ColorCount
        {
            set
            {
                if (_sgg != null) { _sgg.ColorCount = value; }
            }
        }


        public Dictionary<uint, uint> StreamNetworkColorBins
        {
            // Returns null unless both the renderer and its Network are set, even when bins were
            // assigned earlier.
            get { if (_sgg != null&&_sgg.Network!=null) { return _sgg.StreamNetworkColorBins; } else return null; }
            set { if (_sgg != null) { _sgg.StreamNetworkColorBins = value; } }
        }


        public int WidthCount
        {
            set
            {
                if (_sgg != null) { _sgg.WidthCount = value; }
            }
        }

        public Dictionary<uint, uint> StreamNetworkWidthBins
        {
            get { if (_sgg != null&&_sgg.Network!=null) { return _sgg.StreamNetworkWidthBins; } else return null; }
            set { if (_sgg != null) { _sgg.StreamNetworkWidthBins = value; } }
        }

        public Bitmap Bitmap
        {
            get { return _bmp; }
        }

        public NetworkGraphics() { }

        /// <summary>
        /// Only the cached bitmap is freed here; the renderer is not disposed.
        /// </summary>
        public void Dispose()
        {
            if (_bmp != null) { _bmp.Dispose(); }
        }


        public void InitDisplay(GridGeometry grid)
        {
            _sgg = new SqrGridGraphics(_fitSize,grid);
            _sgg.DefColor = Color.FromArgb(250, 250, 250);
            // The first bitmap is built right away, after the default colour is set, so Bitmap is
            // not null once InitDisplay returns.
            UpdateBitmap(true);
        }

        public void DrawBitmap(Graphics g)
        {
                if (_bmp != null)
                {
                    g.DrawImage(_bmp, 1, 1);
                    return;
                }
        }

        public void SetHabitatData(SpatialDataAndColor hmcAllocator)
        {
            if(_sgg!=null)
            {
                _sgg.SetHabitatData(hmcAllocator);
            }
        }

        /// <summary>
        /// The old bitmap is disposed before the new one is made. Any Bitmap taken earlier from the
        /// Bitmap property must not be used after this call.
        /// </summary>
        private void UpdateBitmap(bool forceRefresh)
        {
            if (_sgg == null) { return; }
            if (_bmp != null) { _bmp.Dispose(); }
            _bmp = _sgg.GenerateBitmap(false);
        }


        public void UpdateBitmap()
        {
            UpdateBitmap(false);
        }

        /// <summary>
        /// Subtracts the one-pixel border that DrawBitmap leaves, so a click at (11, 21) is looked
        /// up as (10, 20). Before InitDisplay the result is 0, which callers cannot tell from index
        /// 0.
        /// </summary>
        public uint GetHexId(Point rawPt)
        {
            uint hexIndex = 0;
            if(_sgg!=null)
            {
                Point adjPt = rawPt;
                adjPt.X -= 1; //border of 1
                adjPt.Y -= 1;
                hexIndex = _sgg.GetSqrIndex(adjPt);
            }
            return hexIndex;
        }


    }
}
