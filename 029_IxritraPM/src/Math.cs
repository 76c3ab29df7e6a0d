using System;

namespace Ixritra.PM
{
  /// <summary>
  /// Mathematical convenience functions.
  /// </summary>
  public class Math
  {
    private Math()
    {
    }

    /// <summary>
    /// Round the specified number towards higher values.  Unlike System.Math.Round,
    /// half-way cases are always rounded up.
    /// </summary>
    /// <param name="value">The number to round.</param>
    /// <param name="decimals">The number of decimal places to which to round the
    /// number.</param>
    /// <returns>The rounded number.</returns>
    public static double AsymmetricArithmeticRound(double value, int decimals)
    {
      if (decimals < 0)
      {
        throw new ArgumentOutOfRangeException("decimals", decimals, 
          "The number of decimal places to which to round must be at least 0.");
      }

      double multiplier = System.Math.Pow(10.0, decimals);
      // Adds one half and then floors, so half-way cases go up even when negative. Example: 1.25
      // at 1 decimal gives 1.3, and -1.25 gives -1.2.
      return System.Math.Floor(value * multiplier + 0.5) / multiplier;
    }
  }
}
