namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// The slicer panel of the ad hoc view designer.
	/// </summary>
	public interface ISlicerPanel : IBasePanel
	{
	}
}
