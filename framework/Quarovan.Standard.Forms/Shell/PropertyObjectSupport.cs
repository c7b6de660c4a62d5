namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Sizes used when objects are shown as pictures, e.g. the geometry in the report.
    /// </summary>
    public static class PropertyObjectSupport
    {
        public static int ImageWidth
        {
            get { return 800; }
        }

        public static int ImageHeight
        {
            get { return 500; }
        }
    }
}
