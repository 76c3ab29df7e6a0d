/*
 * Chooses between a constant colour and a gradient.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum ColorType {
		Constant,
		Gradient,
	};
}
