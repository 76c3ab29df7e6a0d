using System;
using System.Collections.Generic;

namespace AlnoLix.Controls {
  #region SsoFilterDataObject2

  /// <summary>
  /// Sso Filter Data Object is a wrapper around parameters required by
  /// the SsoFilterControl
  /// </summary>
  public sealed class SsoFilterDataObject2
    {
    /// <summary>
    /// name format
    /// </summary>
    private String m_strNameFormat;

    /// <summary>
    /// Determines if users are to be shown
    /// </summary>
    private bool m_blnMatchUser;

    /// <summary>
    /// Determines if groups are show
    /// </summary>
    private bool m_blnMatchGroup;

    /// <summary>
    /// List of ssoObjects of which provider are used
    /// </summary>
    private Guid[] m_aryProviderIDs;

    #region Constructor

    public SsoFilterDataObject2()
      {
      }

    #endregion

    /// <summary>
    /// This holds all filter values in one call. The provider array is kept by reference, not
    /// copied.
    /// </summary>
    public void Initialize( string nameFormat, bool matchUser, bool matchGroup, Guid[] providerIDs) {
      m_strNameFormat = nameFormat;
      m_blnMatchUser = matchUser;
      m_blnMatchGroup = matchGroup;
      m_aryProviderIDs = providerIDs;
    }


    #region Properties

    /// <summary>
    /// Gets or Sets the NameFormat
    /// </summary>
    public String NameFormat
      {
      get { return m_strNameFormat; }
      set { m_strNameFormat = value; }
      }

    /// <summary>
    /// Gets or Sets if Users are matched
    /// </summary>
    public bool MatchUser
      {
      get { return m_blnMatchUser; }
      set { m_blnMatchUser = value; }
      }

    /// <summary>
    /// Gets or Sets if Groups are matched
    /// </summary>
    public bool MatchGroup
      {
      get { return m_blnMatchGroup; }
      set { m_blnMatchGroup = value; }
      }

    /// <summary>
    /// Gets the provider ids
    /// </summary>
    public Guid[] ProviderIDs
      {
      // This has no setter, so only Initialize replaces the provider list. It is null until
      // Initialize runs.
      get { return m_aryProviderIDs; }
      }

    #endregion
    }

    #endregion
}
