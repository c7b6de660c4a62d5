using Quarovan.Standard.Attributes;
using Quarovan.Standard.Units;

namespace Quarovan.Standard
{
    /// <summary>
    /// Gives per property the texts and settings that would otherwise come from its attributes; a
    /// null result means "use the attribute".
    /// </summary>
    public interface IDescriptive
    {
        string GetCategory(string property);

        string GetDescription(string property);

        Impact? GetImpact(string property);

        string GetName(string property);

        string GetFormat(string property);

        UnitType? GetUnit(string property);
    }
}
