using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The pore pressure schematisation of a cross section: a phreatic line, head lines and the
    /// waternet lines that refer to them.
    /// </summary>
    public class Waternet
    {
        private readonly List<HeadLine> headLineList = new List<HeadLine>();
        private readonly List<WaternetLine> waternetLineList = new List<WaternetLine>();

        public Waternet()
        {
            UnitWeight = 9.81;
        }

        public PhreaticLine PhreaticLine { get; set; }

        public List<HeadLine> HeadLineList
        {
            get { return headLineList; }
        }

        public List<WaternetLine> WaternetLineList
        {
            get { return waternetLineList; }
        }

        /// <summary>
        /// True when the lines were generated from a location rather than entered.
        /// </summary>
        public bool IsGenerated { get; set; }

        /// <summary>
        /// The unit weight of water [kN/m3].
        /// </summary>
        public double UnitWeight { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The water level outside the dike.
        /// </summary>
        public double ExternalWaterLevel { get; set; }

        /// <summary>
        /// The lines a waternet line can take its head from: the phreatic line (when set), then the
        /// head lines.
        /// </summary>
        public List<GeometryPointString> SelectableHeadlines
        {
            get
            {
                var lines = new List<GeometryPointString>();
                if (PhreaticLine != null)
                {
                    lines.Add(PhreaticLine);
                }
                lines.AddRange(headLineList);
                return lines;
            }
        }

        /// <summary>
        /// The level of the phreatic line at x; defaultLevel when there is no phreatic line or it
        /// does not reach x.
        /// </summary>
        public double IntersectPhreaticLine(double x, double defaultLevel)
        {
            if (PhreaticLine == null || PhreaticLine.Points.Count == 0 || x < PhreaticLine.GetMinX() || x > PhreaticLine.GetMaxX())
            {
                return defaultLevel;
            }
            return PhreaticLine.GetZAtX(x);
        }

        /// <summary>
        /// The pore pressure at (x, z) from the piezometric levels: the head is that of the head
        /// line of the lowest waternet line above the point (a waternet line bounds the zone below
        /// it), else that of the phreatic line; the pressure is UnitWeight times the head above the
        /// point, and 0 where the head is below it.
        /// </summary>
        public double PorePressureFromPiezoLevelLines(double x, double z)
        {
            HeadLine headLine = PhreaticLine;
            double lowestAbove = double.MaxValue;
            foreach (IntersectWaterLine intersection in IntersectListOnlyWaterlines(x))
            {
                if (intersection.Z >= z && intersection.Z < lowestAbove && intersection.HeadLine != null)
                {
                    lowestAbove = intersection.Z;
                    headLine = intersection.HeadLine;
                }
            }
            if (headLine == null || headLine.Points.Count == 0)
            {
                return 0.0;
            }
            return Math.Max(0.0, UnitWeight * (headLine.GetZAtX(x) - z));
        }

        /// <summary>
        /// The crossings of the waternet lines (not the phreatic line) with the vertical at x,
        /// each with its line and that line's head line.
        /// </summary>
        public List<IntersectWaterLine> IntersectListOnlyWaterlines(double x)
        {
            var result = new List<IntersectWaterLine>();
            foreach (WaternetLine waternetLine in waternetLineList)
            {
                foreach (double z in waternetLine.GetAllZatXForLine(x))
                {
                    result.Add(new IntersectWaterLine { Z = z, WaterLine = waternetLine, HeadLine = waternetLine.HeadLine });
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the head lines and publishes the emptied list.
        /// </summary>
        public void ClearHeadlines()
        {
            headLineList.Clear();
            DataEventPublisher.DataListModified(headLineList);
        }

        /// <summary>
        /// Removes the waternet lines and publishes the emptied list.
        /// </summary>
        public void ClearWaternetLines()
        {
            waternetLineList.Clear();
            DataEventPublisher.DataListModified(waternetLineList);
        }

        /// <summary>
        /// Adds the line once and makes this waternet its owner.
        /// </summary>
        public void AddWaternetLine(WaternetLine waternetLine)
        {
            if (!waternetLineList.Contains(waternetLine))
            {
                waternetLineList.Add(waternetLine);
            }
            waternetLine.Owner = this;
        }
    
        /// <summary>
        /// A waternet line crossing a vertical: the level of the crossing, the line and its head
        /// line.
        /// </summary>
        public struct IntersectWaterLine
        {
            public double Z { get; set; }

            public WaternetLine WaterLine { get; set; }

            public HeadLine HeadLine { get; set; }
        }
    }
}
