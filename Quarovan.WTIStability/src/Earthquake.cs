using System;
using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The Earthquake.
    /// </summary>
    public class Earthquake : GeometryObject
    {
        /// <summary>
        /// All three factors start at 0, because the constructor sets only the name.
        /// </summary>
        private double freeWaterFact;
        private double horQuakeFact;
        private double verQuakeFact;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Earthquake class.
        /// </summary>
        public Earthquake()
        {
            // Name is set here, but ToString always returns the fixed text, whatever Name holds
            // later.
            this.Name = "Earthquake";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the horizontal factor for the magnitude of the horizontal earthquake load.
        /// </summary>
        /// <value>A double.</value>
        [Maximum(10.0)]
        [Minimum(0.0)]
        [UnitAttribute(UnitType.None)]
        public double HorQuakeFact
        {
            get
            {
                return horQuakeFact;
            }
            // The horizontal factor is limited to 0 through 10.
            set
            {
                if (value == horQuakeFact)
                    return;

                DataEventPublisher.BeforeChange(this, "HorQuakeFact");
                horQuakeFact = value;
                DataEventPublisher.AfterChange(this, "HorQuakeFact");
            }
        }

        /// <summary>
        /// Gets or sets the factor for the magnitude of the vertical earthquake load.
        /// </summary>
        /// <value>A double.</value>
        [Maximum(10.0)]
        [Minimum(-10.0)]
        [UnitAttribute(UnitType.None)]
        public double VerQuakeFact
        {
            get
            {
                return verQuakeFact;
            }
            // The vertical factor may be negative, down to -10, so its sign can flip the vertical
            // load.
            set
            {
                if (value == verQuakeFact)
                    return;

                DataEventPublisher.BeforeChange(this, "VerQuakeFact");
                verQuakeFact = value;
                DataEventPublisher.AfterChange(this, "VerQuakeFact");
            }
        }

        /// <summary>
        /// Gets or sets the free water factor.
        /// </summary>
        /// <value>A double.</value>
        [Minimum(0.0)]
        [UnitAttribute(UnitType.None)]
        [Maximum(1.0)]
        public double FreeWaterFact
        {
            get
            {
                return freeWaterFact;
            }
            // The free water factor is limited to 0 through 1.
            set
            {
                if (value == freeWaterFact)
                    return;

                DataEventPublisher.BeforeChange(this, "FreeWaterFact");
                freeWaterFact = value;
                DataEventPublisher.AfterChange(this, "FreeWaterFact");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return "Earthquake";
        }

        #endregion
    }
}
