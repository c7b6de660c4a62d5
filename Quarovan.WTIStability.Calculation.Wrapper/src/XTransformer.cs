/*
 * Supplies property values to the stability calculation from a fixed vector. Properties named
 * AssessmentLevel or WaterLevel always get the given water level. Any other property gets the x
 * entry whose stochast matches both owner and name, falling back to the caller's default. Setting
 * values is not supported.
 */
using System;
using System.Collections.Generic;
using Quarovan.Standard;
using Quarovan.Probabilistic;

namespace Quarovan.WTIStability
{
    public class XTransformer : ITransformer
    {
        List<Stochast> stochasts = new List<Stochast>();
        private double waterLevel;
        private double[] x;
        private bool convertXValues;

        public XTransformer(List<Stochast> stochasts, double waterLevel, double[] x)
        {
            this.stochasts = stochasts;
            this.waterLevel = waterLevel;
            this.x = x;
            // The x entries are applied only when there is exactly one per stochast; otherwise
            // only the water level is supplied. Both list and array are kept by reference, so
            // later changes by the caller are seen here.
            convertXValues = (x.Length == stochasts.Count);
        }

        public double GetTransformedValue(object owner, string property, double defaultValue)
        {
            if (x == null)
            {
                return defaultValue;
            }
            switch (property)
            {
                case "AssessmentLevel":
                    {
                        return waterLevel;
                    }

                case "WaterLevel":
                    {
                        return waterLevel;
                    }
            }

            if (!convertXValues)
            {
                return defaultValue;
            }

            // The match uses the stochast's position: the i-th stochast takes x[i].
            for (var i = 0; i < stochasts.Count; i++)
            {
                if ((stochasts[i].Owner == owner) && (stochasts[i].Name == property))
                {
                    return x[i];
                }
            }
            return defaultValue;
        }

        public double SetTransformedValue(object owner, string property, double transformedValue)
        {
            throw new NotImplementedException();
        }
    }
}
