namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Creates a property control generated from the public properties of the type.
    /// </summary>
    public static class PropertyControlFactory<T>
    {
        public static PropertyControl GetPropertyControl()
        {
            return new PropertyControl(typeof(T));
        }
    }
}
