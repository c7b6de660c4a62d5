namespace Quarovan.Standard.Project
{
    /// <summary>
    /// The project a model belongs to; saved with the model.
    /// </summary>
    public class Project
    {
    }
}
