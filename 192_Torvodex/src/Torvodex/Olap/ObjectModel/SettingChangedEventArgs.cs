using System;

// Do not localize any of the constant strings in this file

namespace Torvodex.Olap.ObjectModel
{
  // ********************************************************************
  // Event argument

  public class SettingChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Names the setting carried by a change notice.
    /// </summary>
    public enum Setting
    {
      DatabaseCacheSize,
      MaximumListMemberCount,
      OlapServerDoNotDeleteOnZero
    }

    private Setting setting;

    /// <summary>
    /// The setting is fixed here and cannot be changed later.
    /// </summary>
    public SettingChangedEventArgs(Setting _setting)
    {
      setting = _setting;
    }

    public Setting ChangedSetting
    {
      get
      {
        return setting;
      }
    }
  }
}
