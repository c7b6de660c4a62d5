using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Quarovan.Geotechnics.IO
{
    /// <summary>
    /// Reads stress curves from a text file: each curve is a line with its name followed by lines of
    /// numbers "sigma tau [tau-mean [tau-characteristic]]" (a point decimal separator, separated by
    /// spaces, tabs or semicolons); a blank line ends a curve, a line starting with # is skipped.
    /// Missing mean and characteristic values take the value of tau.
    /// </summary>
    public class StressCurveReader
    {
        private static readonly char[] separators = { ' ', '\t', ';' };

        public List<StressCurve> ReadStressCurves(string fileName)
        {
            var curves = new List<StressCurve>();
            StressCurve curve = null;
            foreach (string line in File.ReadAllLines(fileName).Select(l => l.Trim()))
            {
                if (line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                if (line.Length == 0)
                {
                    curve = null;
                    continue;
                }
                double[] values;
                if (curve != null && TryReadNumbers(line, out values))
                {
                    if (values.Length < 2)
                    {
                        throw new InvalidDataException("A point of stress curve " + curve.Name + " needs sigma and tau: " + line);
                    }
                    curve.SigmaTaus.Add(new SigmaTau
                    {
                        Sigma = values[0],
                        Tau = values[1],
                        TauMean = values.Length > 2 ? values[2] : values[1],
                        TauCharacteristic = values.Length > 3 ? values[3] : values[1]
                    });
                }
                else
                {
                    curve = new StressCurve { Name = line };
                    curves.Add(curve);
                }
            }
            return curves;
        }

        private static bool TryReadNumbers(string line, out double[] values)
        {
            string[] parts = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            values = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
