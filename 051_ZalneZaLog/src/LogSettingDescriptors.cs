/*
 * Holds static read-only descriptors for log service settings, each created once with a setting
 * key followed by two values, the first smaller than the second.
 */
using ZalneZa.Common.Descriptors;

namespace ZalneZa.Log
{
  /// <summary>
  /// A class used to describe log settings.
  /// </summary>
  public static class LogSettingDescriptors
  {
    public static readonly IntSettingDescriptor LogQueueCapacity = new IntSettingDescriptor(
      "LOG_QUEUE",
      1,
      99);
    /// <summary>
    /// Time descriptors receive TimeSpan values; for entry lifetime these are one day and thirty
    /// days.
    /// </summary>
    public static readonly TimeSettingDescriptor LogEntryLifeTime = new TimeSettingDescriptor(
      "LOG_ENTRY_LIFETIME",
      System.TimeSpan.FromDays(1),
      System.TimeSpan.FromDays(30));
    public static readonly TimeSettingDescriptor LogFilterMaximumLifeTime = new TimeSettingDescriptor(
      "LOG_FILTER_MAXLIFETIME",
      System.TimeSpan.FromMinutes(1),
      System.TimeSpan.FromDays(1));
    public static readonly TimeSettingDescriptor LogEntryCursorTimeout = new TimeSettingDescriptor(
      "LOG_ENTRYCURSOR_TIMEOUT",
      System.TimeSpan.FromMinutes(10),
      System.TimeSpan.FromMinutes(60));
    /// <summary>
    /// Entry cursor counts use a wide pair, one thousand up to ten million.
    /// </summary>
    public static readonly IntSettingDescriptor LogEntryCursorMaximumEntries = new IntSettingDescriptor(
      "LOG_ENTRYCURSOR_MAXCOUNT",
      1000,
      10000000);
    public static readonly IntSettingDescriptor LogEntryCursorMaximumPageSize = new IntSettingDescriptor(
      "NA",
      1,
      500);

    /// <summary>
    /// This integer descriptor starts at zero, while the other integer descriptors here start at
    /// one or higher.
    /// </summary>
    public static readonly IntSettingDescriptor DatabaseRecoveryAttempts = new IntSettingDescriptor(
      "LOG_DBRECOVERY_ATTEMPTS",
      0,
      100);
    public static readonly TimeSettingDescriptor DatabaseRecoveryInterval = new TimeSettingDescriptor(
      "LOG_DBRECOVERY_RETRYINTERVAL",
      1,
      600);
  }
}
