namespace QuaneRaControls.SharedList
{
    using EltaNor.Common;

    /// <summary>
    /// Indexes of the shared list pictures, in the image list of <see cref="EltaNor.Controls.ImageManager.Singleton"/>
    /// that the dialog's toolbar gets.
    /// </summary>
    public enum ListImages
    {
        Dimension = Images.Dimension,
        Variable = Images.FX,
        Method = Images.Function
    }
}
