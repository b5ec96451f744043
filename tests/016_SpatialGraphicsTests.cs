using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
using SpatialGraphics;
using Xunit;

namespace Tests
{
    [Collection("GUI")]
    public class SpatialGraphicsTests
    {
        // A 200x150 view over a wide 10-row, 12-column grid: at the default hexagon width of 24
        // it shows 7 columns and 6 rows whole.
        private static GridGraphics NewGridGraphics(out GridViewCtrl gvc)
        {
            gvc = new GridViewCtrl();
            gvc.Size = new Size(200, 150);
            GridGraphics gg = new GridGraphics(gvc, new GridGeometry(10, 12, false));
            gg.InitDisplay();
            return gg;
        }

        // The centre pixel of a hexagon, in control coordinates, through the converter the view
        // draws with.
        private static Point CenterPixel(GridGraphics gg, int row, int col)
        {
            HexToPixelsConverter pixels = new HexToPixelsConverter();
            pixels.HexWidth = gg.HexWidth;
            Point ulc = pixels.GetUlcPixelCoords(row - gg.UlcRow, col - gg.UlcCol, GridGeometry.IsInsetRow(row));
            return new Point(ulc.X + pixels.HexHalfWidth + gg.Offset.X, ulc.Y + pixels.HexEdge / 2 + gg.Offset.Y);
        }

        [Fact]
        public void GridGraphicsDrawsHexagonsIntoBitmap()
        {
            GridViewCtrl gvc;
            GridGraphics gg = NewGridGraphics(out gvc);
            gvc.BackColor = Color.White;
            using (Bitmap bmp = new Bitmap(200, 150))
            {
                gvc.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 150));
                Point ctr = CenterPixel(gg, 1, 2);
                Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), bmp.GetPixel(ctr.X, ctr.Y).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            }
            gvc.Dispose();
        }

        [Fact]
        public void GridGraphicsMapsPixelBackToHex()
        {
            GridViewCtrl gvc;
            GridGraphics gg = NewGridGraphics(out gvc);
            Assert.Equal(new Point(2, 1), gg.GetHexRowCol(CenterPixel(gg, 1, 2).X, CenterPixel(gg, 1, 2).Y));
            Assert.Equal(new Point(0, 0), gg.GetHexRowCol(CenterPixel(gg, 0, 0).X, CenterPixel(gg, 0, 0).Y));
            gg.ShiftView(GridGraphics.ShiftDirection.Down, 3);
            gg.ShiftView(GridGraphics.ShiftDirection.Right, 2);
            Point ctr = CenterPixel(gg, 5, 4);
            Assert.Equal(new Point(4, 5), gg.GetHexRowCol(ctr.X, ctr.Y));
            // Left of the first column lies outside the grid.
            gg.ShiftView(GridGraphics.ShiftDirection.Left, 2);
            Assert.True(gg.GetHexRowCol(0, CenterPixel(gg, 4, 0).Y).X < 0);
            gvc.Dispose();
        }

        [Fact]
        public void GridGraphicsShiftsAndRecentres()
        {
            GridViewCtrl gvc;
            GridGraphics gg = NewGridGraphics(out gvc);
            Assert.Equal(7, gg.ColsVisible);
            Assert.Equal(6, gg.RowsVisible);
            gg.ShiftView(GridGraphics.ShiftDirection.Down, 2);
            Assert.Equal(2, gg.UlcRow);
            gg.ShiftView(GridGraphics.ShiftDirection.North, 5);
            Assert.Equal(0, gg.UlcRow);
            // The view stops at the grid's edge: 12 columns less 7 visible.
            gg.ShiftView(GridGraphics.ShiftDirection.Right, 50);
            Assert.Equal(5, gg.UlcCol);

            uint hex = gg.Grid.GetIndex(5, 6);
            gg.CenterAtHex(hex);
            Assert.Equal(hex, gg.CenterHexId);
            Assert.Equal(2, gg.UlcRow);
            Assert.Equal(3, gg.UlcCol);
            // A corner hexagon cannot be centred; the view is held at the corner.
            gg.CenterAtHex(1);
            Assert.Equal(0, gg.UlcRow);
            Assert.Equal(0, gg.UlcCol);
            gvc.Dispose();
        }

        [Fact]
        public void NavGraphicsDrawsOverview()
        {
            GridGeometry grid = new GridGeometry(10, 12, false);
            NavViewCtrl nvc = new NavViewCtrl();
            NavGraphics ng = new NavGraphics(nvc);
            ng.InitDisplay(1, grid);
            // Squares of 2x2 pixels, half a square more for the wide grid's inset rows, and a
            // one-pixel frame on each side.
            Assert.Equal(new Size(12 * 2 + 1 + 2, 10 * 2 + 2), nvc.ClientSize);
            using (Bitmap bmp = new Bitmap(nvc.Width, nvc.Height))
            {
                nvc.DrawToBitmap(bmp, new Rectangle(0, 0, nvc.Width, nvc.Height));
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                // Row 5 is inset by one pixel; column 8 starts at 16, plus the frame.
                Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), bmp.GetPixel(18, 11).ToArgb());
            }
            Assert.Equal(grid.GetIndex(5, 8), ng.GetHexId(new Point(18, 11)));
            ng.Dispose();
            nvc.Dispose();
        }
    }
}
