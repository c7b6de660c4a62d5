/*
 * Declares a read-only DikeLocationInfo property for objects holding one.
 */
namespace Quarovan.AssessmentMechanism
{
    public interface IHasDikeLocationInfo
    {
        DikeLocationInfo DikeLocationInfo { get; }
    }
}
