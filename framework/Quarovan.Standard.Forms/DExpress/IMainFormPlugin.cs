namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// A part of the program that adds its panels, drawings and commands to the main form.
    /// </summary>
    public interface IMainFormPlugin
    {
        void Configure(MainForm mainForm);

        /// <summary>
        /// Takes over the project after it is created or opened.
        /// </summary>
        void Assign(object source);
    }
}
