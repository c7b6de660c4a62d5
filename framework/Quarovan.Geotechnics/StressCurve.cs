using System.Collections.Generic;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A stress table: the shear stress a soil takes against the normal stress, from tests.
    /// </summary>
    public class StressCurve
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public string Description { get; set; }

        /// <summary>
        /// The number of tests the curve is derived from.
        /// </summary>
        public int NumberOfTest { get; set; }

        public List<SigmaTau> SigmaTaus { get; } = new List<SigmaTau>();
    }

    /// <summary>
    /// A point of a stress table: normal stress with its shear stress, mean and characteristic.
    /// </summary>
    public class SigmaTau
    {
        public double Sigma { get; set; }

        public double Tau { get; set; }

        public double TauMean { get; set; }

        public double TauCharacteristic { get; set; }
    }
}
