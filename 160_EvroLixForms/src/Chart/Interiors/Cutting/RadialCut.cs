/*
 * Builds a clipping region for a shape from a straight cut plus a circle. CreateCuttingRegion
 * first checks which side of the line through the first two points the third point lies on. It
 * then has a LinearCut build the region on the chosen side and unions in a circle that
 * CalculateCircle fits from the border points and the third point. The points are stored in
 * relative form and mapped to screen coordinates against the shape bounds on each call. Center and
 * Radius only expose the fields that CalculateCircle last wrote, and mementos save and restore all
 * three points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interiors.Cutting.BorderCalculator;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;
using EvroLix.Forms.Chart.Interiors.Cutting.Mementos;
using MapPointCalulator = EvroLix.Forms.Chart.Interiors.Cutting.BorderCalculator.BorderPoints;

namespace EvroLix.Forms.Chart.Interiors.Cutting
{
  [Serializable, DataContract]
  public class RadialCut : Cutting, IRadialCutting
  {
    /// <summary>
    /// Radius and center are screen-space results written only by CalculateCircle for the last
    /// bounds it was given; before that call they hold zero and PointF.Empty.
    /// </summary>
    [DataMember(Name="Radius")]
    private float _radius;
    [DataMember(Name="ThirdCuttingPoint")]
    private CuttingPoint _thirdCuttingPoint = CuttingPoint.Empty;
    [DataMember(Name="CenterPoint")]
    private PointF _centerPoint = PointF.Empty;

    public RadialCut()
    {
      InitializeDefaultPointsPosition();
    }

    /// <summary>
    /// The base state is copied from other; if that leaves no first point, all three points take
    /// their defaults before the third point is replaced below.
    /// </summary>
    internal RadialCut(Cutting other)
      : base(other)
    {
      if (FirstCuttingPoint.IsEmpty)
      {
        InitializeDefaultPointsPosition();
      }
      if (other is RadialCut)
      {
        _thirdCuttingPoint = (((RadialCut)other)._thirdCuttingPoint).Clone();
        // A vertically fixed clone is re-anchored to this instance's FirstCuttingPoint rather than
        // the one belonging to other.
        if (_thirdCuttingPoint is CuttingPointFixedVertically)
        {
          ((CuttingPointFixedVertically)_thirdCuttingPoint).FixedTo = FirstCuttingPoint;
        }
      }
      else
      {
        // When converting from a cut that is not radial, the third point goes 30% across and 60%
        // down the bounds.
        _thirdCuttingPoint = new CuttingPointRelative(new PointF(0.3f, 0.6f));
      }
    }

    /// <summary>
    /// Relative defaults give a horizontal cut at 30% of the height across the full width, with the
    /// third point in the middle of the bounds.
    /// </summary>
    private void InitializeDefaultPointsPosition()
    {
      FirstCuttingPoint = new CuttingPointRelative(new PointF(0.0f, 0.3f));
      SecondCuttingPoint = new CuttingPointRelative(new PointF(1.0f, 0.3f));
      _thirdCuttingPoint = new CuttingPointRelative(new PointF(0.5f, 0.5f));
    }

    public override ICutting Clone()
    {
      return AsRadial();
    }

    public CuttingPoint ThirdCuttingPoint
    {
      get
      {
        return _thirdCuttingPoint;
      }
      set
      {
        _thirdCuttingPoint = value;
      }
    }

    public PointF Center
    {
      get
      {
        return _centerPoint;
      }
    }

    public float Radius
    {
      get
      {
        return _radius;
      }
    }

    /// <summary>
    /// Order matters: the side test and the linear region come first, and CalculateCircle must run
    /// before the ellipse is built because it fills _centerPoint and _radius. An invalid cutting
    /// shape returns the whole shape region uncut.
    /// </summary>
    public override Region CreateCuttingRegion(GraphicsPath shapePath)
    {
      if (!IsCuttingShapeValid())
      {
        return new Region(shapePath);
      }

      RectangleF shapeBounds = shapePath.GetBounds();

      bool isCirclePointAboveCutLine = IsCirclePointAboveCuttingLine(shapeBounds);

      LinearCut linearCut = new LinearCut();
      linearCut.FirstCuttingPoint = FirstCuttingPoint;
      linearCut.SecondCuttingPoint = SecondCuttingPoint;
      // Which side LinearCut keeps is set from where the third point lies relative to the line
      // through the first two.
      linearCut.Invert = !isCirclePointAboveCutLine;
      Region region = linearCut.CreateCuttingRegion(shapePath);

      CalculateCircle(shapeBounds);
      GraphicsPath gp = new GraphicsPath();
      gp.AddEllipse(_centerPoint.X - _radius, _centerPoint.Y - _radius, _radius * 2, _radius * 2);
      region.Union(gp);

      return region;
    }

    /// <summary>
    /// Fits y = a*x + b through the first two screen points and returns true when the third point's
    /// Y is greater than the line's Y at the same X. Example: p1 (0,30), p2 (100,30) and p3 (50,50)
    /// give a = 0, b = 30 and yOnLine = 30, which is less than 50, so the result is true.
    /// </summary>
    private bool IsCirclePointAboveCuttingLine(RectangleF boundary)
    {
      float w = boundary.Width;
      float h = boundary.Height;

      float left = boundary.Left;
      float top = boundary.Top;

      PointF p1 = FirstCuttingPoint.GetScreenPoint(w, h, left, top);
      PointF p2 = SecondCuttingPoint.GetScreenPoint(w, h, left, top);
      PointF p3 = ThirdCuttingPoint.GetScreenPoint(w, h, left, top);

      double a = (p2.Y - p1.Y) / (p2.X - p1.X);
      double b = p1.Y - a * p1.X;
      double yOnLine = a * p3.X + b;
      bool isCirclePointAboveCutLine = false;
      if (yOnLine < p3.Y)
      {
        isCirclePointAboveCutLine = true;
      }
      return isCirclePointAboveCutLine;
    }

    /// <summary>
    /// Walks the border points in reverse and keeps the latest point seen in pt1. Each
    /// BorderCuttingPoint toggles isPt2. On every second one, the circle is fitted through pt1, the
    /// third cutting point and that cutting point, and pt1 then becomes that cutting point. With
    /// several pairs the last pair wins; with fewer than two cutting points the earlier center and
    /// radius stay as they were.
    /// </summary>
    public void CalculateCircle(RectangleF boundary)
    {
      MapPointCalulator pointCalculator = new MapPointCalulator();
      pointCalculator.AddCuttingPoint(FirstCuttingPoint);
      pointCalculator.AddCuttingPoint(SecondCuttingPoint);
      IList<BorderPoint> points = GetCuttingPoints(pointCalculator);

      float w = boundary.Width;
      float h = boundary.Height;

      float left = boundary.Left;
      float top = boundary.Top;

      PointF pt1 = Point.Empty;
      PointF pt2 = Point.Empty;
      bool isPt2 = false;
      PointF ptCuttingStart;
      PointF ptCuttingEnd;

      foreach (BorderPoint p in points.Reverse())
      {
        if (p is BorderCuttingPoint)
        {
          isPt2 = !isPt2;

          if (isPt2)
          {
            // Both branches leave pt1 set to this point; pt2 is only a temporary and is reset to
            // empty.
            if (pt1 != Point.Empty)
            {
              pt2 = p.Point.GetScreenPoint(w, h, left, top);
              pt1 = pt2;
              pt2 = Point.Empty;
            }
            else
            {
              pt1 = p.Point.GetScreenPoint(w, h, left, top);
            }
          }
          else
          {
            ptCuttingStart = p.Point.GetScreenPoint(w, h, left, top);
            ptCuttingEnd = _thirdCuttingPoint.GetScreenPoint(w, h, left, top);
            _centerPoint = CalculateCenter(pt1, ptCuttingEnd, ptCuttingStart);
            // The radius is the distance from the new center to pt1, one of the three fitted
            // points.
            _radius = CalculateRadius(_centerPoint, pt1);
            pt1 = ptCuttingStart;
          }
        }
        else
        {
          // Ordinary border points only move pt1 forward, so the circle uses the last point met
          // before the cutting point that closes the pair.
          if (pt1 == Point.Empty)
          {
            pt1 = p.Point.GetScreenPoint(w, h, left, top);
          }
          else
          {
            pt2 = p.Point.GetScreenPoint(w, h, left, top);
            pt1 = pt2;
            pt2 = Point.Empty;
          }
        }
      }
    }

    #region Mementos

    public override Memento CreateMemento()
    {
      return new RadialCutMemento(FirstCuttingPoint, SecondCuttingPoint, _thirdCuttingPoint);
    }

    public override void SetMemento(Memento memento)
    {
      // Only a RadialCutMemento is applied; any other memento, or null, leaves the points
      // unchanged.
      RadialCutMemento rcm = memento as RadialCutMemento;
      if (rcm != null)
      {
        FirstCuttingPoint = rcm.FirstCuttingPoint;
        SecondCuttingPoint = rcm.SecondCuttingPoint;
        _thirdCuttingPoint = rcm.ThirdCuttingPoint;
      }
    }

    #endregion

    #region Math
    
    private static float CalculateRadius(PointF center, PointF pointOnCircle)
    {
      float x = pointOnCircle.X - center.X;
      float y = pointOnCircle.Y - center.Y;
      return (float)Math.Sqrt(x * x + y * y);
    }

    /// <summary>
    /// Computes the circumcenter of three points in determinant form, halving at the end. Example:
    /// (0,0), (2,0) and (0,2) give x = -8 / -4 = 2 and y = 8 / 4 = 2, which halve to (1,1), for a
    /// radius of the square root of 2. Collinear points make both denominators zero, so the result
    /// is not finite.
    /// </summary>
    private static PointF CalculateCenter(PointF first, PointF second, PointF third)
    {
      PointF secondCentered = new PointF(second.X - first.X, second.Y - first.Y);
      double firstX2Y2 = first.X * first.X + first.Y * first.Y;
      double secondX2Y2 = second.X * second.X + second.Y * second.Y;
      double thirdX2Y2 = third.X * third.X + third.Y * third.Y;
      
      double x = (firstX2Y2 * (third.Y - second.Y) + secondX2Y2 * (first.Y - third.Y) + thirdX2Y2 * (second.Y - first.Y)) /
                 (first.X * (third.Y - second.Y) + second.X * (first.Y - third.Y) + third.X * (second.Y - first.Y));
      double y = (firstX2Y2 * (third.X - second.X) + secondX2Y2 * (first.X - third.X) + thirdX2Y2 * (second.X - first.X)) /
                 (first.Y * (third.X - second.X) + second.Y * (first.X - third.X) + third.Y * (second.X - first.X));

      return new PointF((float)x / 2f, (float)y / 2f);
    }
    #endregion

	    public override void DebugValidate ()
	    {}
	  }
	}
