/*
 * Integer percentage helpers whose checked cast throws OverflowException when the float result
 * doesn't fit an int.
 */
namespace QuaneRa.Designers.Helpers
{
	internal class Percents
	{
		/// <summary>
		/// Example: x=25, y=200 gives 200/100*25 = 50.
		/// </summary>
		public static int GetXPercentsFromY(float x, float y) => checked((int) (y / 100f * x));

		/// <summary>
		/// Example: x=50, y=200 gives 50/2 = 25. With y=0 the division yields infinity or NaN,
		/// which the checked cast rejects.
		/// </summary>
		public static int HowMuchPercentsIsXFromY(float x, float y) => checked((int) (x / (y / 100f)));
	}
}
