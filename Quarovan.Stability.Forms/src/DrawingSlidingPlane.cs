/*
 * Sliding plane drawing that returns its sliding curve as data object and adds no plane-specific
 * drawing.
 */
namespace Quarovan.Stability.Forms
{
    public class DrawingSlidingPlane : DrawingBaseSlidingCurve
    {
        public override object GetDataObject()
        {
            return this.slidingCurve;
        }

        public override void DrawSpecifics(Standard.Forms.IProjection projection)
        {
        }
    }
} 
