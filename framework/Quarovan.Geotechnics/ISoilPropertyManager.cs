using System.Collections;
using Quarovan.Geotechnics.Mechanisms;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Supplies the soils of a model with its mechanism, with the model values that switch soil
    /// properties on or off, and with the choices offered for soil properties.
    /// </summary>
    public interface ISoilPropertyManager
    {
        Mechanism Mechanism { get; }

        object GetValue(string property);

        ICollection GetDomain(string property);
    }
}
