/*
 * Paints one chart shape on a graphics taken from a print buffer, in the order shadow, fill
 * interiors, border. The rounded path is built once and shared by fill and border. When
 * InvertIfNegative is set and the value lies below the axis crossing, path and graphics are both
 * mirrored about the crossing offset first. Each enabled interior is painted directly or, when it
 * has a cutting, through a clip region that CreateCuttedRegion builds around the origin with the
 * cutting's help. Graphics state is saved and restored around the whole draw, around each interior
 * and around the border.
 */
using System.Linq;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors.Cutting;
using EvroLix.Forms.Chart.Shapes;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Chart.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors;

namespace EvroLix.Forms.Chart.Renderers
{
    public class ShapeRenderer
    {
        /// <summary>
        /// Uses a new DrawShapeContext, so the axis and direction settings are whatever that type
        /// starts with.
        /// </summary>
        public static void Render(Graphics graphics, Shapes.Shape shape, ShapeFormat shapeFormat)
        {
            Render(graphics, shape, shapeFormat, new DrawShapeContext());
        }

        public static void Render(Graphics originalGraphics, Shapes.Shape shape, ShapeFormat shapeFormat, DrawShapeContext context)
        {
            // Copies the shape's corners into the context so CreateCuttedRegion normalizes against
            // the same corners used to round the path.
            context.PreferedCorners = shape.PreferedCorners;
            using (GraphicsPrintBuffer printBuffer = GraphicsPrintBuffer.CreatePrinterGraphicsBuffer(originalGraphics, shape, shapeFormat))
            {
                Graphics graphics = printBuffer.Graphics;
                // The restore in finally undoes the mirroring transforms and other state changes
                // even when drawing throws.
                GraphicsState graphicsState = graphics.Save();

                try
                {
                    // The shadow is painted first, under the fill and border, and before any
                    // mirroring, so it is never flipped.
                    RenderShadow(graphics, shape, shapeFormat, shapeFormat.Shadow);
                    GraphicsPath path = GetPath(graphics, shape, shapeFormat);
                    if (shapeFormat.InvertIfNegative && shape.Value < context.AxisCrossesAt)
                    {
                        // Mirrors path and graphics together, so the outline lands back where it
                        // was while brushes built from the path come out mirrored. Example with a
                        // horizontal offset of 100: a path point at x = 30 becomes 100 - 30 = 70,
                        // and the graphics maps 70 to 100 - 70 = 30.
                        TransformGraphicsAndShape(graphics, context, path);
                    }
                    RenderFill(graphics, shape, path, shapeFormat, context);
                    RenderBorder(graphics, shape, path, shapeFormat, shapeFormat.Border, context);
                }
                finally
                {
                    graphics.Restore(graphicsState);
                }
            }
        }

        private static GraphicsPath GetPath(Graphics graphics, Shape shape, ShapeFormat shapeFormat)
        {
            // The border radius is converted to pixels and truncated to whole pixels before
            // rounding the corners.
            int borderRadiusInPixelsCorrectedByPenSize = (int)Painter.TransformPointWidthToPixelWidth(graphics, shapeFormat.Border.Radius);
            return shape.GetRoundedPath(borderRadiusInPixelsCorrectedByPenSize, shape.PreferedCorners);
        }

        private static GraphicsPath GetShadowPath(Shape shape, ShapeFormat shapeFormat)
        {
            return shape.GetRoundedPath(shapeFormat.Border.Radius + 5, RectangleCorners.All);
        }

        /// <summary>
        /// For a pie piece the brush works on the rectangle of the whole circle, so every slice
        /// shares one gradient centre; other shapes use their own path.
        /// </summary>
        private static GraphicsPath GetBrushPath(Shape shape, GraphicsPath shapePath)
        {
            if (shape is PiePieceShape)
            {
                PiePieceShape pieShape = shape as PiePieceShape;
                GraphicsPath gradientPath = new GraphicsPath();
                gradientPath.AddRectangle(pieShape.CircleRect);
                return gradientPath;
                
            }
            return shapePath;
        }

        /// <summary>
        /// True when at least one enabled, non-empty interior asks for a common centre; this
        /// decides whether the gradient path is built at all.
        /// </summary>
        private static bool HasCommonCenter(ShapeFormat shapeFormat)
        {
            foreach (IInteriorDefinition def in shapeFormat.Fill.Interiors)
            {
                if (def.Enabled && !(def is EmptyInterior) && def.HasCommonCenter)
                {
                    return true;
                }
            }
            return false;
        }

        private static void RenderFill(Graphics graphics, Shape shape, GraphicsPath shapePath, ShapeFormat shapeFormat, DrawShapeContext context)
        {
            // Stays null unless some interior needs it; only such interiors read it below, so a
            // null path never reaches GetBrush.
            GraphicsPath gradientPath = null;
            if (HasCommonCenter(shapeFormat))
            {
                gradientPath = GetBrushPath(shape, shapePath);
            }
            GraphicsPath path;
            foreach (IInteriorDefinition def in shapeFormat.Fill.Interiors)
            {
                if (def.Enabled && !(def is EmptyInterior))
                {
                    GraphicsState state = graphics.Save();
                    try
                    {
                        // Pixel offset mode is raised only when no border is drawn; the restore in
                        // finally resets it for the next interior.
                        if (!shapeFormat.Border.Enabled)
                        {
                            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        }
                        if (def.HasCommonCenter)
                        {
                            path = gradientPath;
                        }
                        else
                        {
                            path = shapePath;
                        }
                        // The brush may be built from the gradient path, but the fill always
                        // covers shapePath.
                        if (def.Cutting is UnCut)
                        {
                            using (Brush brush = def.GetBrush(graphics, path))
                            {
                                graphics.FillPath(brush, shapePath);
                            }
                        }
                        else
                        {
                            // A cut interior is painted into a buffer from
                            // CreateSmoothGraphicsBuffer. It is clipped to the cut region
                            // intersected with the buffer's existing clip, so the fill keeps to
                            // both.
                            using (GraphicsPrintBuffer printBuffer = GraphicsPrintBuffer.CreateSmoothGraphicsBuffer(graphics, shape, shapeFormat))
                            {

                                Graphics gr = printBuffer.Graphics;
                                using (Region region = CreateCuttedRegion(graphics, shapePath, def.Cutting, context.PreferedCorners))
                                {
                                    using (Brush brush = def.GetBrush(gr, path))
                                    {
                                        // Graphics.Clip returns a copy, so it is assigned back
                                        // afterwards to restore the buffer's earlier clip.
                                        using (Region oldRegion = gr.Clip)
                                        {
                                            Region newRegion = oldRegion.Clone();
                                            newRegion.Intersect(region);
                                            gr.Clip = newRegion;
                                            gr.FillPath(brush, shapePath);
                                            gr.Clip = oldRegion;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        graphics.Restore(state);
                    }
                }
            }
        }

        /// <summary>
        /// VerticalDirection picks the axis: vertical flips y about the offset, otherwise x is
        /// flipped.
        /// </summary>
        private static void TransformGraphicsAndShape(Graphics graphics, DrawShapeContext context, GraphicsPath shapePath)
        {
            if (context.VerticalDirection)
            {
                TransformGraphicsAndShapeVertically(graphics, context, shapePath);
            }
            else
            {
                TransformGraphicsAndShapeHorizontally(graphics, context, shapePath);
            }
        }

        private static void TransformGraphicsAndShapeHorizontally(Graphics graphics, DrawShapeContext context, GraphicsPath shapePath)
        {
            Matrix shapeMatrix = new Matrix();
            shapeMatrix.Translate(context.AxisCrossesAtPixelOffset, 0);
            shapeMatrix.Scale(-1, 1);
            shapePath.Transform(shapeMatrix);
            graphics.TranslateTransform(context.AxisCrossesAtPixelOffset, 0);
            graphics.ScaleTransform(-1, 1);
        }
        
        private static void TransformGraphicsAndShapeVertically(Graphics graphics, DrawShapeContext context, GraphicsPath shapePath)
        {
            Matrix shapeMatrix = new Matrix();
            shapeMatrix.Translate(0, context.AxisCrossesAtPixelOffset);
            shapeMatrix.Scale(1, -1);
            shapePath.Transform(shapeMatrix);
            graphics.TranslateTransform(0, context.AxisCrossesAtPixelOffset);
            graphics.ScaleTransform(1, -1);
        }

        /// <summary>
        /// Returns a new region that the caller disposes. Example: bounds at (10, 20) sized 100 x
        /// 50 have centre (60, 45), so the path is shifted by (-60, -45) to span -50..50 by
        /// -25..25. The cutting works on that, and the inverted matrix shifts the result back by
        /// (60, 45). An UnCut cutting skips this and returns the whole path's region.
        /// </summary>
        private static Region CreateCuttedRegion(Graphics gr, GraphicsPath shapePath, ICutting cutting, RectangleCorners preferedCorners)
        {
            if (cutting is UnCut)
            {
                return new Region(shapePath);
            }

            GraphicsPath path = (GraphicsPath)shapePath.Clone();
            RectangleF shapeBoundary = shapePath.GetBounds();
            Matrix matrix = GetMoveToCenterMatrix(shapeBoundary);
            path.Transform(matrix);
            // The cutting's normalize and denormalize steps bracket the intersection of the path
            // with the cutting region. The cut is computed in the cutting's coordinates and handed
            // back in the shape's.
            using (GraphicsPath normalizedPath = cutting.NormalizeShapeForCutting(shapeBoundary, path, preferedCorners))
            {
                using (Region region1 = cutting.CreateCuttingRegion(normalizedPath))
                {
                    Region region = new Region(normalizedPath);
                    region.Intersect(region1);
                    Region denormalizedRegion = cutting.DenormalizeShapeAfterCutting(shapeBoundary, region, preferedCorners);
                    matrix.Invert();
                    denormalizedRegion.Transform(matrix);
                    return denormalizedRegion;
                }
            }
        }

        private static Matrix GetMoveToCenterMatrix(RectangleF shapeBoundary)
        {
            Matrix matrix = new Matrix();
            float centerX = shapeBoundary.X + shapeBoundary.Width / 2;
            float centerY = shapeBoundary.Y + shapeBoundary.Height / 2;
            matrix.Translate(-centerX, -centerY);
            return matrix;
        }

        /// <summary>
        /// Does nothing when the border is disabled. The pen is built from the enlarged border path
        /// but strokes the original shapePath.
        /// </summary>
        private static void RenderBorder(Graphics graphics, Shapes.Shape shape, GraphicsPath shapePath, ShapeFormat shapeFormat, Border border, DrawShapeContext context)
        {
            if (!border.Enabled)
            {
                return;
            }

            GraphicsPath gradientPath;
            if (HasCommonCenter(shapeFormat))
            {
                gradientPath = GetBrushPath(shape, shapePath);
            }
            else
            {
                gradientPath = shapePath;
            }

            GraphicsState state = graphics.Save();
            try
            {
                using (GraphicsPath path = GetBorderPenPath(graphics, border, gradientPath))
                {
                    using (Pen pen = border.GetPen(graphics, path))
                    {
                        graphics.DrawPath(pen, shapePath);
                    }
                }
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        /// <summary>
        /// Builds a copy of the path scaled about its centre so that it grows by one pen width in
        /// each direction, and the pen gradient then covers the whole stroke. For example, a width
        /// of 100 with a 4 px pen gives scaleX = 104 / 100 = 1.04. A zero-width or zero-height
        /// bound keeps a scale of 1 on that axis.
        /// </summary>
        private static GraphicsPath GetBorderPenPath(Graphics graphics, Border border, GraphicsPath shapePath)
        {
            // border line width
            float penWidth = border.GetWidthInPixels(graphics);
            
            // shape width + border line width
            RectangleF normalizedShapeBounds = shapePath.GetBounds();
            float scaleX = normalizedShapeBounds.Width > 0 ? (penWidth + normalizedShapeBounds.Width) / normalizedShapeBounds.Width : 1f;
            float scaleY = normalizedShapeBounds.Height > 0 ? (penWidth + normalizedShapeBounds.Height) / normalizedShapeBounds.Height : 1f;

            // shape center coordinates
            float centerX = normalizedShapeBounds.X + normalizedShapeBounds.Width / 2;
            float centerY = normalizedShapeBounds.Y + normalizedShapeBounds.Height / 2;

            GraphicsPath borderPath = shapePath.Clone() as GraphicsPath;

            // Uses three separate transforms with resets between them. Scaling alone would also
            // scale the path's distance from the origin and move it, so the path is moved to the
            // origin, scaled, and moved back.
            using (Matrix matrix = new Matrix())
            {
                matrix.Translate(-centerX, -centerY);
                borderPath.Transform(matrix);
                matrix.Reset();
                matrix.Scale(scaleX, scaleY);
                borderPath.Transform(matrix);
                matrix.Reset();
                matrix.Translate(centerX, centerY);
                borderPath.Transform(matrix);
            }

            return borderPath;
        }

        /// <summary>
        /// Shifts the world transform by the shadow offset just for this fill, then puts back the
        /// clone taken beforehand.
        /// </summary>
        private static void RenderShadow(Graphics graphics, Shape shape, ShapeFormat shapeFormat, Shadow shadow)
        {
            if (!shadow.Show)
            {
                return;
            }
            GraphicsPath shadowPath = Shadow.GetShadowPath(graphics, shape, shapeFormat);

            using (Brush brush = shadow.Interior.GetBrush(graphics, shadowPath))
            {
                using (Matrix initialGraphicsTransform = graphics.Transform.Clone())
                {
                    // Graphics.Transform returns a copy, so the translation takes effect only once
                    // assigned back.
                    using (Matrix translatedTransform = graphics.Transform)
                    {
                        Point translate = shadow.GetTranslatePoint(graphics);
                        translatedTransform.Translate(translate.X, translate.Y);
                        graphics.Transform = translatedTransform;
                        graphics.FillPath(brush, shadowPath);
                    }
                    graphics.Transform = initialGraphicsTransform;
                }
            }
        }
    }
}
