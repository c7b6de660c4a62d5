using System.Collections.Generic;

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
    }
}
