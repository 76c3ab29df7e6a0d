/*
 * Mirrors the Win32 WH_ hook identifiers numbered 0 through 14, so a member cast to int matches
 * the idHook value SetWindowsHookEx takes.
 */
namespace EvroLix.SpreadsheetDialogs.Sparklines
{
  /// <summary>
  /// Type of hook to set
  /// </summary>
  public enum HookType
  {
    WH_JOURNALRECORD = 0,
    WH_JOURNALPLAYBACK = 1,
    WH_KEYBOARD = 2,
    WH_GETMESSAGE = 3,
    WH_CALLWNDPROC = 4,
    WH_CBT = 5,
    WH_SYSMSGFILTER = 6,
    WH_MOUSE = 7,
    WH_HARDWARE = 8,
    WH_DEBUG = 9,
    WH_SHELL = 10,
    WH_FOREGROUNDIDLE = 11,
    WH_CALLWNDPROCRET = 12,
    WH_KEYBOARD_LL = 13,
    WH_MOUSE_LL = 14
  }
}
