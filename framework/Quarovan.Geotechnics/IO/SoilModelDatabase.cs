using System.IO;
using Quarovan.Standard.IO.Xml;

namespace Quarovan.Geotechnics.IO
{
    /// <summary>
    /// A soil database file: the soils as the framework's XML serializer writes a
    /// <see cref="SoilList"/>.
    /// </summary>
    public class SoilModelDatabase
    {
        private string fileName;

        public void Open(string databaseFileName)
        {
            if (!File.Exists(databaseFileName))
            {
                throw new FileNotFoundException("Soil database not found", databaseFileName);
            }
            fileName = databaseFileName;
        }

        /// <summary>
        /// The soils of the opened database.
        /// </summary>
        public SoilList ReadSoils()
        {
            return (SoilList)new XmlDeserializer().XmlDeserialize(fileName, typeof(SoilList), null);
        }
    }
}
