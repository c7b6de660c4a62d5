/*
 * Plain holder for two soil view options.
 */
using Quarovan.Geotechnics;

namespace Quarovan.Stability.Forms
{
    public class SoilViewSettings
    {
        private ShearStrengthModel defaultShearStrengthModel;
        private bool isPseudovalue;

        public bool IsPseudovalue
        {
            get { return isPseudovalue; }
            set { isPseudovalue = value; }
        }

        /// <summary>
        /// Exposes the enum as an int. The setter casts without a range check, so any int is
        /// stored, and a new instance holds the enum's zero value.
        /// </summary>
        public int DefaultShearStrengthModel
        {
            get { return (int)defaultShearStrengthModel; }
            set { defaultShearStrengthModel = (ShearStrengthModel)value; }
        }
    }
}
