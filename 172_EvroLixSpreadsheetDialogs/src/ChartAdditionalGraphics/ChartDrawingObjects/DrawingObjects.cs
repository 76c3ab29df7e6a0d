using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects
{
    /// <summary>
    /// Содержит статический методе для рисовния 
    /// графических объектов 
    /// </summary>
    public class DrawingObjects
    {
        // стелочка такой длины будет нарисована, если размер выбран - iseSimple
        private const double SIMPLE_ARROW_WIDTH		  = 0.2;
        // стелочка такой высоты будет нарисована, если размер выбран - iseSimple
        private const double SIMPLE_ARROW_HEIGHT	  = 1.9;
        // отступ рамки заголовка - метки - по горизонтали и вертикали
        // от текста ее содержащей
        private const int LABEL_BORDER_INDENT		= 5;

        /// <summary>
        /// Рисует стрелочку
        /// </summary>
        /// <param name="graphics">графическе поле</param>
        /// <param name="arrow">стрелочка</param>
        public static void DrawArrow(Graphics graphics, Arrow arrow)
        {
            // Any exception thrown while building or drawing an arrow is swallowed, so a bad arrow
            // is simply not drawn and the caller never sees a failure.
            try
            {
                // Styles not listed here fall through and draw nothing.
                switch (arrow.Model.Style)
                {
                    case ArrowStyle.normal:
                        DrawNormalArrow(graphics, arrow);

                        break;
                    case ArrowStyle.open:
                        DrawOpenArrow(graphics, arrow);

                        break;
                    case ArrowStyle.stealth:
                        DrawStealthArrow(graphics, arrow);

                        break;

                    case ArrowStyle.oval:
                        DrawOvalArrow(graphics, arrow);

                        break;
                    case ArrowStyle.diamond:
                        DrawDiamondArrow(graphics, arrow);

                        break;
                }
            }
            catch (Exception)
            {
                // Ignore exceptions
            }
        }

        /// <summary>
        /// Возвращает ширину стрелочки в реальных координатах
        /// игнорирования коэффициенты поумолчания (X = 1, Y = 1)
        /// </summary>
        /// <param name="arrow">стрелочка</param>
        /// <param name="graphics">экран</param>
        /// <returns>ширина</returns>
        private static int GetArrowWidth(Arrow arrow, Graphics graphics)
        {
            int arrowWidth = 0;

            // в зависимости от размера стрелочки
            // выбираем ширину и уменьшаем ее в 0.6 или 0.4
            int width = arrow.Model.Width / 2;

            // Scales the half line width from the 96 DPI baseline to the screen. DpiY is a float,
            // so the division is fractional; at 144 DPI with Model.Width 4, half width 2 becomes
            // 3.
            width = (int)((graphics.DpiY / 96) * width);

            // Sizes 0-2 give 2, 3 or 5 times the scaled half width, sizes 3-5 give the same
            // reduced to 0.6, sizes 6-8 reduced to 0.4. Any other size leaves the width at 0.
            switch (arrow.Model.Size)
            {   
                // Example: scaled half width 3 with size 4 gives Round(3 * 3.0 * 0.6) = Round(5.4)
                // = 5.
                case 0:
                    arrowWidth = (int)(Math.Round(width * 2.0));
                    break;
                case 1:
                    arrowWidth = (int)(Math.Round(width * 3.0));
                    break;
                case 2:
                    arrowWidth = (int)(Math.Round(width * 5.0));
                    break;
                case 3:
                    arrowWidth = (int)(Math.Round(width * 2.0 * 0.6));
                    break;
                case 4:
                    arrowWidth = (int)(Math.Round(width * 3.0 * 0.6));
                    break;
                case 5:
                    arrowWidth = (int)(Math.Round(width * 5.0 * 0.6));
                    break;
                case 6:
                    arrowWidth = (int)(Math.Round(width * 2.0 * 0.4));
                    break;
                case 7:
                    arrowWidth = (int)(Math.Round(width * 3.0 * 0.4));
                    break;
                case 8:
                    arrowWidth = (int)(Math.Round(width * 5.0 * 0.4));
                    break;
            }

            return arrowWidth;
        }

        /// <summary>
        /// Возвращает высоту стрелочки в реальных координатах
        /// игнорирования коэффициенты поумолчания (X = 1, Y = 1)
        /// </summary>
        /// <param name="arrow">стрелочка</param>
        /// <param name="graphics">экран</param>
        /// <returns>высота стрелочки</returns>
        private static int GetArrowHeight(Arrow arrow, Graphics graphics)
        {
            int arrowHeight = 0;

            // в зависимости от размера стрелочки
            // выбираем ширину
            int width = arrow.Model.Width / 2;

            width = (int)((graphics.DpiY / 96) * width);

            // The height uses only the 2, 3 or 5 multiplier for each group of three sizes, so a
            // size 0, 3 or 6 head keeps the same height while getting narrower. Any other size
            // gives 0.
            switch (arrow.Model.Size)
            {
                case 0:
                case 3:
                case 6:
                    arrowHeight = (int)(Math.Round(width * 2.0f));
                    break;
                case 1:
                case 4:
                case 7:
                    arrowHeight = (int)(Math.Round(width * 3.0f));
                    break;
                case 2:
                case 5:
                case 8:
                    arrowHeight = (int)(Math.Round(width * 5.0f));
                    break;
            }

            return arrowHeight;
        }

        /// <summary>
        /// Рисует нормальную стрелочку (обыную)
        /// </summary>
        /// <param name="graphics">экран</param>
        /// <param name="arrow">стрелочка</param>
        private static void DrawNormalArrow(Graphics graphics, Arrow arrow)
        {
            if (arrow.Rect.IsEmpty)
                return;

            // сохраняем контекст графики 
            Matrix	oldTransform = graphics.Transform;

            // стрелочка рисуется в начале координат, 
            // поэтому поворачиваем систему координат
            // на нужный угол
            Matrix	arrowRotation = arrow.Matrix;

            // Points are built once and cached on the arrow, and every later call reuses them.
            // They depend on DpiY and the model values, so anything that changes those must reset
            // Points to null to get a rebuild.
            if (arrow.Points == null)
            {
                // находим половины ширины и высоты стрелочки
                int halfWidth  = arrow.Width / 2;

                // стрелочка рисуется в начале координат
                // поэтому для правильного расположения 
                // стрелочки, сдвигаем координаты основания
                int baseY = arrow.Model.Width / 2;

                // The shaft half-thickness is scaled to DPI the same way as in GetArrowWidth, so
                // the shaft and the head stay in proportion.
                baseY = (int)((graphics.DpiY / 96) * baseY);

                // The head length is twice the head width. Example: head width 5 gives a length of
                // 10, so with arrow.Width 40 the head starts at x = 20 - 10 = 10.
                int widthArrow5 = GetArrowWidth(arrow, graphics) * 2;
                int heightArrow  = GetArrowHeight(arrow, graphics);

                int x = halfWidth - widthArrow5;
                    
                // Seven-point outline with the shaft and head filled as a single polygon: tail
                // bottom, shaft corner, head barb, tip at (halfWidth, 0), the other barb, shaft
                // corner, tail top.
                arrow.Points = new Point[7];
        
                arrow.Points[0] = new Point(0 - halfWidth, baseY);

                arrow.Points[1] = new Point(x, baseY);
                arrow.Points[2] = new Point(x, heightArrow);

                arrow.Points[3] = new Point(halfWidth, 0);

                arrow.Points[4] = new Point(x, 0 - heightArrow);
                arrow.Points[5] = new Point(x, 0 - baseY);

                arrow.Points[6] = new Point(0 - halfWidth, 0 - baseY);

                arrow.Pen.Width = 1;
            }

            // вычисляем общее коэффициенты
            arrowRotation.Multiply(graphics.Transform, MatrixOrder.Append);

            graphics.Transform = arrowRotation;

            // рисуем нормальную стрелочку
            if (arrow.Points != null)
            {
                graphics.FillPolygon(arrow.Brush, arrow.Points);
                graphics.DrawPolygon(arrow.Pen, arrow.Points);
            }

            // восстанавливаем контект графики 
            graphics.Transform = oldTransform;
        }

        /// <summary>
        /// Рисует типа (размытую) стелс стрелочку (как самолетик)
        /// </summary>
        /// <param name="graphics">экран</param>
        /// <param name="arrow">стрелочка</param>
        private static void DrawStealthArrow(Graphics graphics, Arrow arrow)
        {
            if (arrow.Rect.IsEmpty)
                return;

            // сохраняем контекст графики 
            Matrix	oldTransform = graphics.Transform;

            // стрелочка рисуется в начале коэфициентита, 
            // поэтому поворачиваем систему координат
            // на на уоржный угол
            Matrix arrowRotation = arrow.Matrix;

            if (arrow.Points == null)
            {
                // находим половины ширины и высоты стрелочки
                int halfWidth  = arrow.Width / 2;

                // стрелочка рисуется в начале координат
                // поэтому для правильного расположения 
                // стрелочки, сдвигаем координаты основания
                int baseY = arrow.Model.Width / 2;

                baseY = (int)((graphics.DpiY / 96) * baseY);

                int widthArrow5 = GetArrowWidth(arrow, graphics) * 2;
                int heightArrow = GetArrowHeight(arrow, graphics);

                // The shaft meets the head at 0.69 of the head length from the tip, while the
                // barbs stay at the full length. This notches the back of the head.
                int x_plus = halfWidth - (int)Math.Round(widthArrow5 * 0.69);
                int x_minus = halfWidth - widthArrow5;
                    
                arrow.Points = new Point[7];
        
                arrow.Points[0] = new Point(0 - halfWidth, baseY);

                arrow.Points[1] = new Point(x_plus, baseY);
                arrow.Points[2] = new Point(x_minus, heightArrow);

                arrow.Points[3] = new Point(halfWidth, 0);

                arrow.Points[4] = new Point(x_minus, 0 - heightArrow);
                arrow.Points[5] = new Point(x_plus, 0 - baseY);

                arrow.Points[6] = new Point(0 - halfWidth, 0 - baseY);

                arrow.Pen.Width = 1;
            }

            // вычисляем общее коэффициенты
            arrowRotation.Multiply(graphics.Transform, MatrixOrder.Append);

            graphics.Transform = arrowRotation;

            // рисуем старелочку 
            if (arrow.Points != null)
            {
                    
                graphics.FillPolygon(arrow.Brush, arrow.Points);
                graphics.DrawPolygon(arrow.Pen, arrow.Points);
            }
            // восстанавливаем контект графики 
            graphics.Transform = oldTransform;
        }

        /// <summary>
        /// Рисует стрелочку тип её открытая
        /// </summary>
        /// <param name="graphics">экран</param>
        /// <param name="arrow">стрелка</param>
        private static void DrawOpenArrow(Graphics graphics, Arrow arrow)
        {
            if (arrow.Rect.IsEmpty)
                return;

            // сохраняем контекст графики 
            Matrix	oldTransform = graphics.Transform;

            // стрелочка рисуется в начале координат, 
            // поэтому для правильного расположения 
            // стрелочки, сдвигаем координаты осноания
            Matrix	arrowRotation = arrow.Matrix;

            // The open style has no filled shaft outline. Its points are three line segments, each
            // ending at the tip, and the pen carries the full DPI-scaled width.
            if (arrow.Points == null)
            {
                // находим половины ширины и высоты стрелочки
                int halfWidth  = arrow.Width / 2;

                int widthArrow5 = GetArrowWidth(arrow, graphics) * 2;
                int heightArrow = GetArrowHeight(arrow, graphics);

                int x = halfWidth - widthArrow5;
                    
                arrow.Points = new Point[6];
        
                arrow.Points[0] = new Point(0 - halfWidth, 0);
                arrow.Points[1] = new Point(halfWidth, 0);

                arrow.Points[2] = new Point(x, heightArrow);
                arrow.Points[3] = new Point(halfWidth, 0);

                arrow.Points[4] = new Point(x, 0 - heightArrow);
                arrow.Points[5] = new Point(halfWidth, 0);

                arrow.Pen.Width = arrow.Model.Width * graphics.DpiY / 96;
            }

            // вычисляем общее коэффициенты
            arrowRotation.Multiply(graphics.Transform, MatrixOrder.Append);

            graphics.Transform = arrowRotation;

            // рисуем стрелочку 
            if (arrow.Points != null)
            {
                // Setting the caps changes the shared pen, and later users of arrow.Pen get these
                // caps too.
                arrow.Pen.EndCap = LineCap.Triangle;
                arrow.Pen.StartCap = LineCap.Square;
                graphics.DrawLine(arrow.Pen, arrow.Points[0], arrow.Points[1]);

                // Round start caps on the two barbs soften their outer ends, and the shared
                // triangle end cap keeps the point at the tip.
                arrow.Pen.StartCap = LineCap.Round;
                graphics.DrawLine(arrow.Pen, arrow.Points[2], arrow.Points[3]);
                graphics.DrawLine(arrow.Pen, arrow.Points[4], arrow.Points[5]);
            }
            // восстанавливаем контект графики 
            graphics.Transform = oldTransform;
        }

        /// <summary>
        /// Рисует овальную стрелочку - два блипка 
        /// </summary>
        /// <param name="graphics">экран</param>
        /// <param name="arrow">стрелочка</param>
        private static void DrawOvalArrow(Graphics graphics, Arrow arrow)
        {
            if (arrow.Rect.IsEmpty)
                return;

            // сохраняем контекст графики 
            Matrix	oldTransform = graphics.Transform;

            // стрелочка рисуется в начале координат, 
            // поэтому для правильного расположения 
            // стрелочки, сдвигаем координаты осноания
            Matrix	arrowRotation = arrow.Matrix;

            if (arrow.Points == null)
            {
                // находим половины ширины и высоты стрелочки
                int halfWidth  = arrow.Width / 2;

                // Oval and diamond use the plain head width without the doubling.
                int widthArrow5 = GetArrowWidth(arrow, graphics);
                int heightArrow = GetArrowHeight(arrow, graphics);

                
                arrow.Points = new Point[4];
        
                arrow.Points[0] = new Point(0 - halfWidth, 0);
                arrow.Points[1] = new Point(halfWidth - widthArrow5, 0);

                // Points[2] and Points[3] are not line points here. They hold the ellipse's
                // top-left corner and its size (2 * width by 2 * height) as passed to DrawEllipse
                // below.
                arrow.Points[2] = new Point(halfWidth - 2 * widthArrow5, 0 - heightArrow);
                arrow.Points[3] = new Point(2 * widthArrow5, 2 * heightArrow);

                arrow.Pen.Width = arrow.Model.Width * graphics.DpiY / 96;
            }

            // вычисляем общее коэффициенты
            arrowRotation.Multiply(graphics.Transform, MatrixOrder.Append);

            graphics.Transform = arrowRotation;

            // рисуем стрелочку
            if (arrow.Points != null)
            {
                // The pen width is set again before each part because the same pen is thinned to 1
                // for the head outline and left that way after the call.
                arrow.Pen.Width = arrow.Model.Width * graphics.DpiY / 96;
                graphics.DrawLine(arrow.Pen, arrow.Points[0], arrow.Points[1]);

                arrow.Pen.Width = 1;
                graphics.DrawEllipse(arrow.Pen, arrow.Points[2].X, arrow.Points[2].Y, arrow.Points[3].X, arrow.Points[3].Y);
                graphics.FillEllipse(arrow.Brush, arrow.Points[2].X, arrow.Points[2].Y, arrow.Points[3].X, arrow.Points[3].Y);
            }
            
            // восстанавливаем контект графики 
            graphics.Transform = oldTransform;
        }

        /// <summary>
        /// Рисует стрелочку в виде ромба
        /// </summary>
        /// <param name="graphics">экран</param>
        /// <param name="arrow">стрелочка</param>
        private static void DrawDiamondArrow(Graphics graphics, Arrow arrow)
        {
            if (arrow.Rect.IsEmpty)
                return;

            // сохраняем контекст графики 
            Matrix	oldTransform = graphics.Transform;

            // стрелочка рисуется в начале координат, 
            // поэтому для правильного расположения 
            // стрелочки, сдвигаем координаты осноания
            Matrix	arrowRotation = arrow.Matrix;

            if (arrow.Points == null)
            {
                // находим половины ширины и высоты стрелочки
                int halfWidth  = arrow.Width / 2;

                int widthArrow5 = GetArrowWidth(arrow, graphics);
                int heightArrow = GetArrowHeight(arrow, graphics);
                
                // Points[0] and Points[1] give the shaft line, which ends at the diamond's centre.
                // The whole array, including those two points, is then outlined and filled as one
                // polygon.
                arrow.Points = new Point[7];
        
                arrow.Points[0] = new Point(0 - halfWidth, 0);

                arrow.Points[1] = new Point(halfWidth - widthArrow5, 0);
                arrow.Points[2] = new Point(halfWidth - 2 * widthArrow5, 0);

                arrow.Points[3] = new Point(halfWidth - widthArrow5, heightArrow);
                
                arrow.Points[4] = new Point(halfWidth, 0);
                arrow.Points[5] = new Point(halfWidth - widthArrow5, 0 - heightArrow);

                arrow.Points[6] = new Point(halfWidth - 2 * widthArrow5, 0);

                arrow.Pen.Width = arrow.Model.Width * graphics.DpiY / 96;
            }

            // вычисляем общее коэффициенты
            arrowRotation.Multiply(graphics.Transform, MatrixOrder.Append);

            graphics.Transform = arrowRotation;

            // рисуем стрелочку
            if (arrow.Points != null)
            {
                arrow.Pen.Width = arrow.Model.Width * graphics.DpiY / 96;
                graphics.DrawLine(arrow.Pen, arrow.Points[0], arrow.Points[1]);

                arrow.Pen.Width = 1;
                // The outline is drawn before the fill, so the fill covers the inner half of the
                // 1-pixel border, unlike the normal and stealth styles.
                graphics.DrawPolygon(arrow.Pen, arrow.Points);
                graphics.FillPolygon(arrow.Brush, arrow.Points);
            }
            // восстанавливаем контект графики 
            graphics.Transform = oldTransform;
        }

        #region метки

        /// <summary>
        /// Рисует метку с текстом
        /// </summary>
        /// <param name="graphics">экран</param>
        /// <param name="label">текст</param>
        public static void DrawLabel(Graphics graphics, Label label)
        {
		    // если объект не создан выходим
            try
            {
                if (label == null)
                    return;

                // высчитываем размер текста заголовка
                StringFormat format = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
                // Trailing spaces are measured so the frame also covers spaces at the end. Lines
                // are wrapped at a width of 1000.
                SizeF labelSize = graphics.MeasureString(label.Text, label.LabelInfo.Font, 1000, format);

                // корректируем координаты текста, 
                // что бы окружавшая рамка его накрывала со всех сторон
                PointF labelTextPoint = new PointF(label.Loacation.X - labelSize.Width / 2, 
                    label.Loacation.Y - labelSize.Height / 2);
                
                // вычисляем координаты рамки для текста
                Rectangle labelBorderRect = new Rectangle(
                    (int)labelTextPoint.X - LABEL_BORDER_INDENT,
                    (int)labelTextPoint.Y - LABEL_BORDER_INDENT,
                    (int)labelSize.Width + LABEL_BORDER_INDENT * 2,
                    (int)labelSize.Height + LABEL_BORDER_INDENT * 2);

                // Pens are adjusted to the current DPI before any border is drawn.
                label.UpdateDPIForPens(graphics.DpiY);

                switch (label.LabelInfo.BorderType)
                {
                    // рисуем окружность
                    case BorderType.oval:
                        graphics.FillEllipse(label.BackgroundBrush, labelBorderRect);
                        graphics.DrawEllipse(label.BorderPen, labelBorderRect);
                        break;
                    // рисуем прямоугольник
                    case BorderType.rectangle:
                        graphics.FillRectangle(label.BackgroundBrush, labelBorderRect);
                        graphics.DrawRectangle(label.BorderPen, labelBorderRect);
                        break;
                    // рисуем прямоугольник с закругленными углами
                    case BorderType.roundrectangle:
                        // радиус закругления углов
                        int round = (int)Math.Round(labelBorderRect.Height * 0.5);

                        DrawRoundRect(graphics, labelBorderRect, round, label.BorderPen, label.BackgroundBrush, true);
                        break;
                }

                // рисуем текст
                graphics.DrawString(label.Text, label.LabelInfo.Font, label.FontBrush, labelTextPoint);
            }
            catch (Exception)
            {
                // игнорируем исключения
            }
	}


        /// <summary>
        /// Вовзращает контур прямоугольника с закругленными углами
        /// (используется при рисовании метки)
        /// </summary>
        /// <param name="baseRect">исходный прямоугольник</param>
        /// <param name="radius">радчиус закругления</param>
        /// <returns>контор</returns>
        private static GraphicsPath GetRoundedRect(Rectangle baseRect, float radius)
        {
            // если широта закрулгения поумолчанию, то 
            // возвращаем обычный прямоугольник
            if (radius <= 0.0F)
            {
                // A zero or negative radius produces a plain rectangle path.
                GraphicsPath mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            // высчитываем размер закругляющего круга
            float diameter = radius * 2.0F;
            SizeF sizeF = new SizeF(diameter, diameter);

            // задаем границы прямоугольника, описывающего закругляющий круг
            RectangleF arc = new RectangleF(baseRect.Location, sizeF);

            // контур, который будет возвращаться
            GraphicsPath path = new GraphicsPath();


            // если ширина закругления слишком велика, то 
            // возвращается контур закругления в полширины прямоугольника 
            // или в полвысоты прямоугольника
            if (radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0)
            {
                if (baseRect.Width > baseRect.Height)
                {
                    // left arc  
                    diameter = baseRect.Height;
                    sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 90, 180);

                    // right arc  
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                    path.CloseFigure();
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    // top arc  
                    diameter = baseRect.Width;
                    sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 180, 180);

                    // bottom arc  
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                    path.CloseFigure();
                }
                else
                { // diameter is the same as height or width  
                    path.AddEllipse(baseRect);
                }
            }
            // иначе возвращаем закруление одного угла
            else
            {
                // topleft arc  
                path.AddArc(arc, 180, 90);

                // topright arc  
                arc.X = baseRect.Right - diameter;
                path.AddArc(arc, 270, 90);

                // bottomright arc  
                arc.Y = baseRect.Bottom - diameter;
                path.AddArc(arc, 0, 90);

                // bottomleft arc 
                arc.X = baseRect.Left;
                path.AddArc(arc, 90, 90);

                path.CloseFigure();
            }

            return path;
        }

        /// <summary>
        /// Рисует прямоугольник с закругленными углами
        /// </summary>
        /// <param name="graphics">экран</param>
        /// <param name="rect">координаты</param>
        /// <param name="round">закругление</param>
        /// <param name="pen">перо</param>
        /// <param name="brush">кисть</param>
        /// <param name="fillIt">нужно ли заполнить</param>
        public static void DrawRoundRect(Graphics graphics, Rectangle rect, int round, 
            Pen pen, Brush brush, bool fillIt)
        {
            // The path is disposable and is not disposed here.
            GraphicsPath path = GetRoundedRect(rect, round);

            // закрашиваем контур, если задача это требует
            if (fillIt)
            {
                graphics.FillPath(brush, path);
            }
            // рисуем контур
            graphics.DrawPath(pen, path);

        }
        #endregion
    }
}
