namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The program information of the running main window, for message box captions and the like.
    /// </summary>
    public static class About
    {
        internal static IProgramInfo ProgramInfo { get; set; }

        /// <summary>
        /// The product name as the program gives it, or the name of the running application before a
        /// main window exists.
        /// </summary>
        public static string Product
        {
            get { return ProgramInfo != null ? ProgramInfo.Product : System.Windows.Forms.Application.ProductName; }
        }
    }
}
