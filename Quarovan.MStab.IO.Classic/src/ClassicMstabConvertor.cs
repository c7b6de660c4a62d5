namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// Converts a classic .sti model file into a stability model through the classic reader.
    /// </summary>
    public class ClassicMstabConvertor
    {
        /// <summary>
        /// Opens the file with the classic reader and copies its calculation settings into a new
        /// stability model. Throws when the reader cannot open the file.
        /// </summary>
        public WTIStability.StabilityModel ConvertProject(string fileName)
        {
            int handle = GetClassicMStab.OpenClassicMStab(fileName);
            var stabilityModel = new WTIStability.StabilityModel();
            new Calculation().GetCalculation(handle, stabilityModel);
            return stabilityModel;
        }
    }
}
