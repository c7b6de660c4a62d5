/*
 * Slip surface given as a list of points instead of a centre and radius; the list starts empty and
 * can be replaced as a whole.
 */
using System;
using System.Collections.Generic;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    [Serializable]
    public class SlidingPlane : SlidingCurve
    {
        private List<Point2D> spencerSlipPlane = new List<Point2D>();

        public SlidingPlane()
        {
            Name = "Sliding Plane";
        }

        public List<Point2D> SpencerSlipPlane
        {
            get { return spencerSlipPlane; }
            set { spencerSlipPlane = value; }
        }
    }
}
