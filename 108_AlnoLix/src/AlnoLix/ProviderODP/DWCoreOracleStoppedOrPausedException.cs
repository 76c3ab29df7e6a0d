/*
 * Defines five parameterless exception types for Oracle connection failures. Each one passes a
 * fixed code from 1750 to 1754 and a localized message from the exception string resources to the
 * DWCoreException base. Nothing here inspects an Oracle error to decide which type applies; the
 * code that throws them makes that choice.
 */
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.ProviderODP
{
  /// <summary>
  /// Marked serializable, though it adds no fields of its own, so its state is whatever the base
  /// carries.
  /// </summary>
  [global::System.Serializable]
  public class DWCoreOracleStoppedOrPausedException : DWCoreException
  {
    #region Construction
    /// <summary>
    /// Initializes a new instance of the DWCoreOracleStoppedOrPausedException class.
    /// </summary>
    public DWCoreOracleStoppedOrPausedException()
      : base(1750, Strings_Exceptions.Exp_OracleStoppedOrPaused)
    { }
		#endregion
	}

  [global::System.Serializable]
  public class DWCoreOracleWrongUsernamePasswordException : DWCoreException
  {
    #region Construction
    /// <summary>
    /// Each subclass owns one code, so a new type should take a number not already used in the 1750
    /// to 1754 range.
    /// </summary>
    public DWCoreOracleWrongUsernamePasswordException()
      : base(1751, Strings_Exceptions.Exp_OracleWrongUsernamePassword)
    { }
    #endregion
  }

  [global::System.Serializable]
  public class DWCoreOracleAccountIsLockedException : DWCoreException
  {
    #region Construction
    public DWCoreOracleAccountIsLockedException()
      : base(1752, Strings_Exceptions.Exp_OracleAccountLocked)
    { }
    #endregion
  }

  [global::System.Serializable]
  public class DWCoreOracleListenerIsNotSetException : DWCoreException
  {
    #region Construction
    public DWCoreOracleListenerIsNotSetException()
      : base(1753, Strings_Exceptions.Exp_OracleListenerNotSet)
    { }
    #endregion
  }

  [global::System.Serializable]
  public class DWCoreOracleServicenameIsNotSetException : DWCoreException
  {
    #region Construction
    public DWCoreOracleServicenameIsNotSetException()
      : base(1754, Strings_Exceptions.Exp_OracleServicenameNotSet)
    { }
    #endregion
  }
}
