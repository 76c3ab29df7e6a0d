namespace ZalneZa.Repository.Common
{
  /// <summary>
  /// Provides common constants used across the repository.
  /// </summary>
  public static class RepositoryConstants
  {
    /// <summary>
    /// The maximum password length in the password history.
    /// </summary>
    public const int MaximumPasswordLength = 100;
    /// <summary>
    /// Number of days before Password Expires that the system gives a warning
    /// </summary>
    public const int PasswordExpiresWarningTime = 5;
    /// <summary>
    /// Name of the Repository Logging service interface.
    /// </summary>
    public const string LogServiceName = "DorverenRepositoryLogService";
    /// <summary>
    /// The username that identifies the system operations
    /// </summary>
    public const string InternalSystemUsername = @"System";
    /// <summary>
    /// The encrypted password that identifies the system operations
    /// </summary>
    public const string InternalSystemPasswordEncrypted = @"ENCRYPTED_SYSTEM_PASSWORD_PLACEHOLDER";
  }
}
