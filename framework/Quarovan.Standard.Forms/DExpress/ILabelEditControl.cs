namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Marks a row of a generated property control: a label and the editor of one property.
    /// </summary>
    public interface ILabelEditControl
    {
    }
}
