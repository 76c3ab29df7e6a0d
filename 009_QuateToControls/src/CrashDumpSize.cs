namespace QuateTo.Controls
{
  /// <summary>
  /// Umfang eines Crash Dumps.
  /// </summary>
  public enum CrashDumpSize
  {
    /// <summary>
    /// The values are fixed explicitly, so reordering the members does not change their numbers.
    /// </summary>
    Mini = 0,
    Large = 1,
    Full = 2,
  }
}
