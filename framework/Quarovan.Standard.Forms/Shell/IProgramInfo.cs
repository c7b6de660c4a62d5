namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// What the main window tells about the program: its title bar, its splash and about dialog.
    /// </summary>
    public interface IProgramInfo
    {
        string LicenseType { get; }

        bool IsReleaseVersion { get; }

        string Company { get; }

        string Phone { get; }

        string Email { get; }

        string Copyright { get; }

        string Product { get; }

        string Title { get; }

        string AssemblyVersion { get; }
    }
}
