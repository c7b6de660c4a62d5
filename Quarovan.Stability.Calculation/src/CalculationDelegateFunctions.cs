/*
 * Registers callbacks on the calculation kernel's interface so that it can query the project's
 * geometry, soil profile and water net during a run. SetDelegateFunctions stores the project in a
 * static field and hands over two kinds of delegate. The first kind are the wrapper methods here,
 * which read that field on every call. The second kind are methods bound directly to the geometry,
 * stability and water net objects present at registration time. The wrappers must not be called
 * before SetDelegateFunctions, and a later call replaces the project for every wrapper already
 * registered.
 */
using System;

using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.MStab;
using Quarovan.Standard.Extensions;
using Quarovan.Stability.Calculation.Inner;

namespace Quarovan.Stability.Calculation
{
    /// <summary>
    /// Raised when the delegates cannot be set up; the protected constructor lets the exception be
    /// rebuilt from serialized data.
    /// </summary>
    [Serializable]
    public class DelegateFunctionsException : Exception
    {
        public DelegateFunctionsException() { }
        public DelegateFunctionsException(string message) : base(message) { }
        public DelegateFunctionsException(string message, Exception inner) : base(message, inner) { }
        protected DelegateFunctionsException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
    
    internal static class CalculationDelegateFunctions
    {
        /// <summary>
        /// Shared by all wrapper methods below; it stays null until SetDelegateFunctions succeeds.
        /// </summary>
        private static MStabProject mstabProject;

        public static void SetDelegateFunctions(ref TInterfaceData aStabilityObjects, MStabProject aMStabProject)
        {
            // Checked before anything is registered, so a null project leaves both the interface
            // and the stored project untouched.
            if (aMStabProject == null)
            {
                throw new DelegateFunctionsException("Empty MStabProject in CalculationDelegateFunctions");
            }
            mstabProject = aMStabProject;

            aStabilityObjects.InterfaceCalls.SetSoilNumberFromPointDelegate(DetermineSoilNumberFromPoint);
            aStabilityObjects.InterfaceCalls.SetLayerNumberFromPointDelegate(DetermineLayerNumberFromPoint);

            // Geometry information
            aStabilityObjects.InterfaceCalls.SetGetZTopFromLayerDelegate(mstabProject.Geometry.GetZTopFromLayer);
            aStabilityObjects.InterfaceCalls.SetGetZTopFromLayersDelegate(mstabProject.Geometry.IntersectLayers);
            aStabilityObjects.InterfaceCalls.SetGetZBottomFromLayerDelegate(mstabProject.Geometry.GetZBottomFromLayer);

            aStabilityObjects.InterfaceCalls.SetDetermineCentreOfGravityDelegate(CenterOfGravity);
            aStabilityObjects.InterfaceCalls.SetDetermZReferencelevelCuCalculatedDelegate(mstabProject.Stability.DetermineZReferenceLevelCu);

            aStabilityObjects.InterfaceCalls.SetDetermTotalstressDelegate(CalculateTotalSoilPressure);
            
            // Without a current water net, the piezometric pore pressure and phreatic intersection
            // delegates are not registered.
            if (mstabProject.Geotechnics.CurrentWaternet != null)
            {
                aStabilityObjects.InterfaceCalls.SetDetermPorePressurePiezometricLevels(mstabProject.Geotechnics.CurrentWaternet.PorePressureFromPiezoLevelLines);
                aStabilityObjects.InterfaceCalls.SetIntersectPhreaticDelegate(mstabProject.Geotechnics.CurrentWaternet.IntersectPhreaticLine);
            }
            
        }

        public static Double CenterOfGravity(Double aXCoord, Double aZCoord)
        {
            // With no water net, Double.MinValue is passed on as the phreatic level.
            double lZPhreaticlevel = mstabProject.Geotechnics.CurrentWaternet != null
                ? mstabProject.Geotechnics.CurrentWaternet.IntersectPhreaticLine(aXCoord, Double.MinValue)
                : Double.MinValue;
            return mstabProject.Geometry.CenterOfGravity(aXCoord, aZCoord, lZPhreaticlevel, mstabProject.Stability.GetGammaFromSurface);
        }

        public static int DetermineLayerNumberFromPoint(double aPointX, double aPointZ)
        {
            
            int surfaceIndex = mstabProject.Geometry.DetermineSurfaceFromPoint(aPointX,aPointZ);
            // A negative index means no surface holds the point, and then -9999 is returned. A
            // found surface that is not part of the soil profile yields -1 from FindIndex instead.
            if (surfaceIndex >= 0)
            {
                return mstabProject.Stability.SoilProfile.Surfaces.FindIndex(x => x.GeometrySurface == mstabProject.Geometry.Surfaces[surfaceIndex]);
            }
            return -9999;
        }

        public static int DetermineSoilNumberFromPoint(double aPointX, double aPointZ)
        {
            // Returns -9999 when no surface holds the point or no soil layer uses that surface.
            int surfaceIndex = mstabProject.Geometry.DetermineSurfaceFromPoint(aPointX, aPointZ);
            if (surfaceIndex >= 0)
            {
                SoilLayer2D soilsurface = mstabProject.Stability.SoilProfile.Surfaces.Find(x => x.GeometrySurface == mstabProject.Geometry.Surfaces[surfaceIndex]);

                if (soilsurface != null)
                {
                    // Soils are matched by name, so if two soils share a name the index of the
                    // first is returned. A name with no match gives -1.
                    return mstabProject.SoilModel.Soils.FindIndex(x => x.Name == soilsurface.Soil.Name);
                }
            }
            return -9999;
        }

        public static double CalculateTotalSoilPressure(double aXCoord, double aZCoord)
        {
            double lZPhreaticlevel = mstabProject.Geotechnics.CurrentWaternet != null
                ? mstabProject.Geotechnics.CurrentWaternet.IntersectPhreaticLine(aXCoord, Double.MinValue)
                : Double.MinValue;
            
            // Uses the same phreatic-level rule as CenterOfGravity; the unit weight per surface
            // comes from the stability model's GetGammaFromSurface.
            GeometryData.GammaFromSurfaceDelegate gammadelegate = mstabProject.Stability.GetGammaFromSurface;

            return mstabProject.Geometry.CalculateTotalSoilPressure(aXCoord, aZCoord, lZPhreaticlevel, gammadelegate);
        }
        
    }
}
