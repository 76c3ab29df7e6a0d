/*
 * Keeps the points on the border of a unit rectangle and turns them into closed outlines of the
 * two parts a cut leaves. The points are the four shared corners plus cutting points from
 * AddCuttingPoint. SortBorderPoints orders the list with the points' own comparison, then regroups
 * it border by border (left, bottom, right, top), moving to the next border whenever a corner is
 * met. GetInternalCutPoints walks that order, keeping every cutting point but only the corners on
 * one side of the cut, and repeats the first point to close the outline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using EvroLix.Forms.Chart.Interiors.Cutting.CuttingPoints;

namespace EvroLix.Forms.Chart.Interiors.Cutting.BorderCalculator
{
    public class BorderPoints
    {
        /// <summary>
        /// GetFitTo compares walked points with these exact shared corners to choose the next
        /// border.
        /// </summary>
        internal static readonly BorderPoint LeftTop = new BorderPoint(new CuttingPointRelative(0, 0));
        internal static readonly BorderPoint RightTop = new BorderPoint(new CuttingPointRelative(1, 0));
        internal static readonly BorderPoint RightBottom = new BorderPoint(new CuttingPointRelative(1, 1));
        internal static readonly BorderPoint LeftBottom = new BorderPoint(new CuttingPointRelative(0, 1));

        private readonly List<BorderPoint> _points;

        /// <summary>
        /// The order the corners are added in does not matter, since every Get call sorts the list
        /// first.
        /// </summary>
        internal BorderPoints()
        {
            _points = new List<BorderPoint>(6);
            _points.Add(LeftTop);
            _points.Add(RightTop);
            _points.Add(LeftBottom);
            _points.Add(RightBottom);
        }

        internal BorderPoint this[int i]
        {
            get
            {
                return _points[i];
            }
        }

        /// <summary>
        /// A point already present that Equals the new one is removed first, so the newer point
        /// replaces it instead of appearing twice.
        /// </summary>
        internal BorderPoint AddCuttingPoint(CuttingPoint cuttingPoint)
        {
            BorderPoint point = new BorderCuttingPoint(cuttingPoint);
            BorderPoint existingPoint = _points.Find(item => item.Equals(point));
            if (existingPoint != null)
            {
                _points.Remove(existingPoint);
            }
            _points.Add(point);
            return point;
        }

        internal IList<BorderPoint> GetCutPoints()
        {
            SortBorderPoints();
            return GetInternalCutPoints(false);
        }

        /// <summary>
        /// With no cutting points this returns an empty list, while GetCutPoints returns the four
        /// corners and a closing fifth.
        /// </summary>
        internal IList<BorderPoint> GetInvertedCutPoints()
        {
            SortBorderPoints();
            return GetInternalCutPoints(true);
        }

        private IList<BorderPoint> GetInternalCutPoints(bool inverted)
        {
            SortBorderPoints();
            List<BorderPoint> result = new List<BorderPoint>(4);
            // Example: the sorted order LT, C1, LB, RB, C2, RT gives LT, C1, C2, RT, LT when not
            // inverted, because the flag turns true at C1 and skips LB and RB. When inverted, it
            // gives C1, LB, RB, C2, C1.
            bool addCuttingPointsFirstButNoMoreThanTwice = inverted;
            foreach (BorderPoint borderPoint in this._points)
            {
                if (borderPoint is BorderCuttingPoint)
                {
                    result.Add(borderPoint);
                    addCuttingPointsFirstButNoMoreThanTwice = !addCuttingPointsFirstButNoMoreThanTwice;
                }
                else
                {
                    if (!addCuttingPointsFirstButNoMoreThanTwice)
                    {
                        result.Add(borderPoint);
                    }
                }
            }
            // Repeats the first point so the outline is closed; skipped when nothing was added.
            if (result.Count > 0)
            {
                result.Add(result[0]);
            }
            return result.ToArray();
        }

        internal int Count
        {
            get
            {
                return _points.Count;
            }
        }

        /// <summary>
        /// Each pending point moves to _points once it lies on the border being collected. Points
        /// that do not are passed over and retried after index wraps to 0 and the border has
        /// changed.
        /// </summary>
        private void SortBorderPoints()
        {
            _points.Sort();
            List<BorderPoint> partialySortedPoints = new List<BorderPoint>();
            partialySortedPoints.AddRange(this._points);
            this._points.Clear();

            int index = 0;
            FitTo fitTo = FitTo.LeftBorder;
            while (partialySortedPoints.Count > 0)
            {
                if (index >= partialySortedPoints.Count)
                {
                    index = 0;
                }
                BorderPoint point = partialySortedPoints[index];
                // Taken at the default size with zero offset, so the checks below compare X or Y
                // with 0 or the default width or height.
                PointF normalizedPoint = point.Point.GetScreenPoint(BorderPoint.DefaultScreenWidth, BorderPoint.DefaultScreenHeight, 0, 0);
                // Fixed cutting points keep their sorted place without a border check.
                if (point.Point is CuttingPointFixed)
                {
                    CuttingPointFixedVertically p = (CuttingPointFixedVertically)point.Point;
                    _points.Add(point);
                    partialySortedPoints.Remove(point);
                }
                else
                {
                    switch (fitTo)
                    {
                        case FitTo.LeftBorder:
                            index = AddIfEqual(partialySortedPoints, index, 0 * BorderPoint.DefaultScreenWidth, normalizedPoint.X, point);
                            break;
                        case FitTo.BottomBorder:
                            index = AddIfEqual(partialySortedPoints, index, 1 * BorderPoint.DefaultScreenHeight, normalizedPoint.Y, point);
                            break;
                        case FitTo.RightBorder:
                            index = AddIfEqual(partialySortedPoints, index, 1 * BorderPoint.DefaultScreenWidth, normalizedPoint.X, point);
                            break;
                        case FitTo.TopBorder:
                            index = AddIfEqual(partialySortedPoints, index, 0 * BorderPoint.DefaultScreenHeight, normalizedPoint.Y, point);
                            break;
                    }
                    // The border changes only once a corner has been examined, so after LeftBottom
                    // points are matched against the bottom, and so on round to LeftTop.
                    fitTo = GetFitTo(fitTo, point);
                }
            }
        }

        /// <summary>
        /// Exact float comparison. On a match index stays, because the removal shifts the next
        /// pending point into that slot.
        /// </summary>
        private int AddIfEqual(List<BorderPoint> partialySortedPoints, int index, float equalTo, float value, BorderPoint point)
        {
            if (value == equalTo)
            {
                this._points.Add(point);
                partialySortedPoints.Remove(point);
            }
            else
            {
                index++;
            }
            return index;
        }

        private FitTo GetFitTo(FitTo fitTo, BorderPoint point)
        {
            if (point == LeftBottom)
            {
                fitTo = FitTo.BottomBorder;
            }
            else if (point == RightBottom)
            {
                fitTo = FitTo.RightBorder;
            }
            else if (point == RightTop)
            {
                fitTo = FitTo.TopBorder;
            }
            else if (point == LeftTop)
            {
                fitTo = FitTo.LeftBorder;
            }
            return fitTo;
        }

        internal static void DebugPrintPoints(IList<BorderPoint> points)
        {
            if (points == null)
            {
                return;
            }
            foreach (BorderPoint point in points)
            {

            }
        }

        private enum FitTo
        {
            LeftBorder,
            BottomBorder,
            RightBorder,
            TopBorder
        }
    }
}
