namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// A panel of the ad hoc view designer whose properties the grid shows (the axis and slicer
	/// panels).
	/// </summary>
	public interface IBasePanel
	{
	}
}
