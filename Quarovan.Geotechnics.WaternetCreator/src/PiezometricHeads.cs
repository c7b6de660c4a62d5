using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// The piezometric heads and leakage lengths of a location; NaN means not set.
    /// </summary>
    public class PiezometricHeads
    {
        private double headPl1 = double.NaN;
        private double headPl2 = double.NaN;
        private double headInPlLine2Inwards = double.NaN;
        private double leakageLengthOutwardsPl3 = double.NaN;
        private double leakageLengthInwardsPl3 = double.NaN;
        private double leakageLengthOutwardsPl4 = double.NaN;
        private double leakageLengthInwardsPl4 = double.NaN;

        /// <summary>
        /// The head of PL1 at the polder side, i.e. the polder water level.
        /// </summary>
        public double HeadPl1
        {
            get
            {
                return headPl1;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadPl1");
                headPl1 = value;
                DataEventPublisher.AfterChange(this, "HeadPl1");
            }
        }

        /// <summary>
        /// The head of PL2 at the river side.
        /// </summary>
        public double HeadPl2
        {
            get
            {
                return headPl2;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadPl2");
                headPl2 = value;
                DataEventPublisher.AfterChange(this, "HeadPl2");
            }
        }

        /// <summary>
        /// The head of PL2 at the polder side.
        /// </summary>
        public double HeadInPlLine2Inwards
        {
            get
            {
                return headInPlLine2Inwards;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPlLine2Inwards");
                headInPlLine2Inwards = value;
                DataEventPublisher.AfterChange(this, "HeadInPlLine2Inwards");
            }
        }

        public double LeakageLengthOutwardsPl3
        {
            get
            {
                return leakageLengthOutwardsPl3;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthOutwardsPl3");
                leakageLengthOutwardsPl3 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthOutwardsPl3");
            }
        }

        public double LeakageLengthInwardsPl3
        {
            get
            {
                return leakageLengthInwardsPl3;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthInwardsPl3");
                leakageLengthInwardsPl3 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthInwardsPl3");
            }
        }

        public double LeakageLengthOutwardsPl4
        {
            get
            {
                return leakageLengthOutwardsPl4;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthOutwardsPl4");
                leakageLengthOutwardsPl4 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthOutwardsPl4");
            }
        }

        public double LeakageLengthInwardsPl4
        {
            get
            {
                return leakageLengthInwardsPl4;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthInwardsPl4");
                leakageLengthInwardsPl4 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthInwardsPl4");
            }
        }
    }
}
