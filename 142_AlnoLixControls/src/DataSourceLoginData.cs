using System;

namespace AlnoLix.Controls {
  public class DataSourceLoginData {
    /// <summary>
    /// Which are not stored with the settings
    /// </summary>
    [Flags]
    public enum NotStoredData {
      /// <summary>
      /// Password takes the implicit value 2, so the two members are distinct bits and can be
      /// combined.
      /// </summary>
      UserName = 1,
      Password
    }

    public Nullable<NotStoredData> NotStoredDataFlags { get { return notStoredDataFlags; } }
    /// <summary>
    /// Null means no flags were supplied, which is different from a value with no bits set.
    /// </summary>
    private Nullable<NotStoredData> notStoredDataFlags = null;

    private string alias;
    public string Alias { get { return alias; } }

    private string userName;
    public string UserName { get { return userName; } }

    private string password;
    public string Password { get { return password; } }

    /// <summary>
    /// Create a data source login data with the parameters
    /// </summary>
    /// <param name="someNotStoredData"> What is not stored in the parameters, can be null</param>
    public DataSourceLoginData(string someAlias, string someUserName, string somePassword, Nullable<NotStoredData> someNotStoredData) {
      alias = someAlias;
      notStoredDataFlags = someNotStoredData;
      userName = someUserName;
      password = somePassword;
    }

  }

}
