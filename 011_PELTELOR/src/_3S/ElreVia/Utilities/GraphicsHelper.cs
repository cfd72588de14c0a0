/*
 * Builds GDI+ paths for rectangles with rounded corners and fills or outlines them, and turns
 * bitmaps into icons, including rescaled copies of existing icons. Every Fill and Draw overload
 * funnels into its float overload, which asks GetRoundedRect for a path. GetRoundedRect picks one
 * of three shapes by radius: a plain rectangle, a capsule from GetCapsule, or four corner arcs.
 * Both ScaleIcon overloads render onto a square bitmap and pass it to IconFromBitmap, which
 * returns an icon that does not depend on the temporary Win32 handle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using _3S.ElreVia.PInvoke;

namespace _3S.ElreVia.Utilities
{
    public abstract class GraphicsHelper
    {
        /// <summary>
        /// Converts each int to float and delegates. The conversion never throws, but ints beyond
        /// 16,777,216 in magnitude may lose precision as floats.
        /// </summary>
        public static void FillRoundRectangle(Graphics g, Brush brush, int x, int y, int nWidth, int nHeight, int nRadius)
        {
            float fX = Convert.ToSingle(x);
            float fY = Convert.ToSingle(y);
            float fWidth = Convert.ToSingle(nWidth);
            float fHeight = Convert.ToSingle(nHeight);
            float fRadius = Convert.ToSingle(nRadius);
            FillRoundRectangle(g, brush, fX, fY, fWidth, fHeight, fRadius);
        }

        public static void FillRoundRectangle(Graphics g, Brush brush, float x, float y, float fWidth, float fHeight, float fRadius)
        {
            if (null == g)
            {
                throw new ArgumentNullException("g");
            }

            // Each call builds a fresh path, and the using block disposes it as soon as it has
            // been painted.
            using (GraphicsPath gp = GetRoundedRect(new RectangleF(x, y, fWidth, fHeight), fRadius))
            {
                g.FillPath(brush, gp);
            }
        }

        public static void FillRoundRectangle(Graphics g, Brush brush, Rectangle rect, int nRadius)
        {
            // Rectangle fields and the radius are ints, so this call resolves to the int overload,
            // which then converts everything to float.
            FillRoundRectangle(g, brush, rect.X, rect.Y, rect.Width, rect.Height, nRadius);
        }

        public static void FillRoundRectangle(Graphics g, Brush brush, RectangleF rect, float fRadius)
        {
            FillRoundRectangle(g, brush, rect.X, rect.Y, rect.Width, rect.Height, fRadius);
        }

        public static void DrawRoundRectangle(Graphics g, Pen pen, int x, int y, int nWidth, int nHeight, int nRadius)
        {
            float fX = Convert.ToSingle(x);
            float fY = Convert.ToSingle(y);
            float fWidth = Convert.ToSingle(nWidth);
            float fHeight = Convert.ToSingle(nHeight);
            float fRadius = Convert.ToSingle(nRadius);
            DrawRoundRectangle(g, pen, fX, fY, fWidth, fHeight, fRadius);
        }

        public static void DrawRoundRectangle(Graphics g, Pen pen, float x, float y, float fWidth, float fHeight, float fRadius)
        {
            if (null == g)
            {
                throw new ArgumentNullException("g");
            }

            using (GraphicsPath gp = GetRoundedRect(new RectangleF(x, y, fWidth, fHeight), fRadius))
            {
                g.DrawPath(pen, gp);
            }
        }

        public static void DrawRoundRectangle(Graphics g, Pen pen, Rectangle rect, int nRadius)
        {
            DrawRoundRectangle(g, pen, rect.X, rect.Y, rect.Width, rect.Height, nRadius);
        }

        public static void DrawRoundRectangle(Graphics g, Pen pen, RectangleF rect, float fRadius)
        {
            DrawRoundRectangle(g, pen, rect.X, rect.Y, rect.Width, rect.Height, fRadius);
        }

        /// <summary>
        /// Returns a new path that the caller must dispose. The radius decides the shape, so a
        /// radius that is too large degrades to a capsule instead of producing overlapping arcs.
        /// </summary>
        private static GraphicsPath GetRoundedRect(RectangleF baseRect, float fRadius)
        {
            GraphicsPath gp = new GraphicsPath();

            // A zero or negative radius yields an ordinary rectangle with square corners.
            if (0 >= fRadius)
            {
                gp.AddRectangle(baseRect);
                gp.CloseFigure();
                return gp;
            }
            else if (fRadius >= (Math.Min(baseRect.Width, baseRect.Height) / 2))
            {
                // Once the radius reaches half the shorter side, the corner arcs would meet or
                // overlap. For example, 100x40 with radius 20 gives a diameter of 40, which equals
                // the height, so the shape becomes a capsule.
                return GetCapsule(baseRect);
            }

            // Each corner arc lives in a square of side 2r. With radius 10 on a 100x40 rectangle
            // at the origin, the corner boxes are 20x20 at (0,0), (80,0), (80,20) and (0,20).
            float fDiameter = 2 * fRadius;
            SizeF sizeF = new SizeF(fDiameter, fDiameter);

            RectangleF arc = new RectangleF(baseRect.Location, sizeF);
            // GDI+ angles run clockwise from the positive x axis, so 180 to 270 traces the
            // top-left corner. AddArc joins consecutive arcs with straight lines, and those lines
            // form the top, right and bottom edges.
            gp.AddArc(arc, 180, 90);

            // The same arc box is moved instead of rebuilt. X and Y are shifted in turn to visit
            // the corners clockwise.
            arc.X = baseRect.Right - fDiameter;
            gp.AddArc(arc, 270, 90);

            arc.Y = baseRect.Bottom - fDiameter;
            gp.AddArc(arc, 0, 90);

            arc.X = baseRect.Left;
            gp.AddArc(arc, 90, 90);

            // Closing adds the left edge, from the end of the bottom-left arc back to the start of
            // the top-left arc.
            gp.CloseFigure();

            return gp;
        }

        /// <summary>
        /// Builds a stadium shape whose ends are full semicircles with a diameter equal to the
        /// shorter side. A square input becomes a circle.
        /// </summary>
        private static GraphicsPath GetCapsule(RectangleF baseRect)
        {
            float fDiameter;
            RectangleF arc;

            var path = new GraphicsPath();
            try
            {
                if (baseRect.Width > baseRect.Height)
                {
                    fDiameter = baseRect.Height;
                    SizeF sizeF = new SizeF(fDiameter, fDiameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // Wide case: the left cap sweeps from bottom through left to top, and the
                    // right cap sweeps from top through right to bottom. The joining lines form
                    // the straight top and bottom edges.
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - fDiameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    fDiameter = baseRect.Width;
                    SizeF sizeF = new SizeF(fDiameter, fDiameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // Tall case: the top cap runs from left over the top to right, and the bottom
                    // cap runs from right under the bottom to left.
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - fDiameter;
                    path.AddArc(arc, 0, 180);
                }
                else
                {
                    path.AddEllipse(baseRect);
                }
            }
            catch
            {
                // If adding the arcs throws, an ellipse is added to the path instead. The finally
                // block still closes the figure.
                path.AddEllipse(baseRect);
            }
            finally
            {
                path.CloseFigure();
            }
            return path;
        }

        public static Icon IconFromBitmap(Bitmap bmp)
        {
            if (null == bmp)
            {
                throw new ArgumentNullException("bmp");
            }
            // GetHicon creates a new unmanaged icon handle that belongs to this method.
            IntPtr hIcon = bmp.GetHicon();
            if (hIcon == IntPtr.Zero)
            {
                return null;
            }
            Icon icon = Icon.FromHandle(hIcon);
            // Als Member eine Kopie in ein eigenes Icon-Objekt kopieren,
            // damit das Win32-Handle alleine in der Hand dieser Methode
            // ist und der Aufrufer das Win32-Handle nicht zu früh freigeben
            // kann, das Icon also noch anzeigen will bzw. kann.
            Icon ret = (Icon)icon.Clone();
            // The handle can only be destroyed after Clone has made the independent copy, because
            // the Icon returned by FromHandle does not release the handle itself.
            User32.DestroyIcon(hIcon);
            icon.Dispose();

            return ret;
        }

        #region Icon scaling



        /// <summary>
        /// Checks that the byte nine positions past the current stream position is zero. The stream
        /// must support seeking, since Position is set directly.
        /// </summary>
        public static bool IsWellformedIcon(System.IO.Stream stream)
        {
            if (null == stream)
            {
                throw new ArgumentNullException("stream");
            }
            long lStreamPos = stream.Position;
            try
            {
                stream.Position += 9;
                // ReadByte returns -1 at the end of the stream, so a stream that is too short
                // reports false.
                return (0 == stream.ReadByte());
            }
            finally
            {
                // The original position is restored even if seeking or reading throws, so callers
                // can read the stream from where it was.
                stream.Position = lStreamPos;
            }
        }

        public static Icon ScaleIcon(Icon ico, int iNewSize)
        {
            if (null == ico)
            {
                throw new ArgumentNullException("ico");
            }
            if (iNewSize < 0)
            {
                throw new ArgumentOutOfRangeException("iNewSize");
            }

            // A new Bitmap defaults to 32-bit ARGB with all pixels transparent, so areas the icon
            // leaves uncovered stay transparent.
            using (Bitmap bmp = new Bitmap(iNewSize, iNewSize))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // Specify a high quality resampling algorithm.
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    // Draw the large Icon image scaled down to (iNewSize x iNewSize).
                    using (Bitmap bmpIco = ico.ToBitmap())
                    {
                        g.DrawImage(bmpIco, new Rectangle(0, 0, iNewSize, iNewSize));
                    }
                }
                // IconFromBitmap copies the pixels into its own icon, so the using block can
                // dispose the bitmap safely after this returns.
                return IconFromBitmap(bmp);
            }
        }

        public static Icon ScaleIcon(Icon ico, int iNewSize, Color transparentColor)
        {
            if (null == ico)
            {
                throw new ArgumentNullException("ico");
            }
            if (iNewSize < 0)
            {
                throw new ArgumentOutOfRangeException("iNewSize");
            }

            // Initialize with source Bitmap
            Bitmap bmpSource = ico.ToBitmap();
            // make Bitmap transparent
            bmpSource.MakeTransparent(transparentColor);

            // The source has already had the given colour made transparent, so those pixels stay
            // see-through after resampling.
            using (Bitmap bmp = new Bitmap(iNewSize, iNewSize))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // Here's the destination image size...
                    Rectangle dstImageSize = new Rectangle(0, 0, bmp.Width, bmp.Height);
                    // ...and here's the source image size.
                    Rectangle srcImageSize = new Rectangle(0, 0, bmpSource.Width, bmpSource.Height);

                    // Specify a high quality resampling algorithm.
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    // Draw the larger Icon image scaled down to (iNewSize x iNewSize).
                    g.DrawImage(bmpSource, dstImageSize, srcImageSize, GraphicsUnit.Pixel);
                    // The source bitmap is disposed once it has been drawn, before the icon is
                    // created from the target.
                    bmpSource.Dispose();
                    return IconFromBitmap(bmp);
                }
            }
        }

        #endregion Icon scaling
    }
}
