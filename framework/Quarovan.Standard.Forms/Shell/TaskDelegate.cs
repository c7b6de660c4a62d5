namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// A task on one object that another thread hands to the user interface thread, e.g. through
    /// <see cref="BindSupport.InvokeControl"/>.
    /// </summary>
    public delegate void TaskDelegate(object sender);
}
