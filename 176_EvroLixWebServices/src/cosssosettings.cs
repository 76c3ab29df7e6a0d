/*
 * Holds a read-only copy of password policy settings taken from an SSO setting object: length
 * limits, lifetime, repeat and history limits, case sensitivity, whether the name may serve as the
 * password, and which character classes are used. All values are ints or bools copied once in the
 * constructor, so later changes to the source object are not seen here.
 */
using AlnoLix.Tree;

public class CosSsoSettings
{
	private int m_intPasswordMinimumLength;
	private int m_intPasswordMaximumLength;
	private int m_intPasswordLifetime;
	private int m_intMaximumRepeatedCharacters;
	private int m_intPasswordMaximumHistorySize;
	private bool m_blnPasswordCaseSensitive;
	private bool m_blnAllowNameAsPassword;
	/// <summary>
	/// These true defaults never last, because the only constructor overwrites all four.
	/// </summary>
	private bool m_blnUseLowerCharacter = true;
	private bool m_blnUseUpperCharacter = true;
	private bool m_blnUseNumberCharacters = true;
	private bool m_blnUseSpecialCharacters = true;

	#region Constructors

	/// <summary>
	/// ssoSetting must not be null; reading its first property would throw a
	/// NullReferenceException.
	/// </summary>
	public CosSsoSettings(SsoSetting ssoSetting)
	{
		m_intPasswordMinimumLength = ssoSetting.PasswordMinimumLength;
		m_intPasswordMaximumLength = ssoSetting.PasswordMaximumLength;
		m_intPasswordLifetime = ssoSetting.PasswordLifeTime;
		m_intMaximumRepeatedCharacters = ssoSetting.MaximumRepeatedChars;
		m_intPasswordMaximumHistorySize = ssoSetting.PasswordMaximumHistorySize;
		m_blnPasswordCaseSensitive = ssoSetting.PasswordCaseSensitive;
		m_blnAllowNameAsPassword = ssoSetting.AllowNameAsPassword;
		m_blnUseLowerCharacter = ssoSetting.UseLowerChar;
		// Reads the source's UserUpperChar, which feeds UseUpperCharacters.
		m_blnUseUpperCharacter = ssoSetting.UserUpperChar;
		m_blnUseNumberCharacters = ssoSetting.UseNumberChar;
		m_blnUseSpecialCharacters = ssoSetting.UseSpecialChar;
    }

    #endregion

    #region Properties

    public int PasswordMinimumLength
    {
        get { return m_intPasswordMinimumLength; }
    }
    public int PasswordMaximumLength
    {
        get { return m_intPasswordMaximumLength; }
    }
    public int PasswordLifetime
    {
        get { return m_intPasswordLifetime; }
    }
    public int MaximumRepeatedCharacters
    {
        get { return m_intMaximumRepeatedCharacters; }
    }
    /// <summary>
    /// Exposes the stored history size under a shorter name than the source property.
    /// </summary>
    public int MaximumHistorySize
    {
        get { return m_intPasswordMaximumHistorySize; }
    }
    public bool PasswordCaseSensitive
    {
        get { return m_blnPasswordCaseSensitive; }
    }
    public bool AllowNameAsPassword
    {
        get { return m_blnAllowNameAsPassword; }
    }
    public bool UseLowerCharacters
    {
        get { return m_blnUseLowerCharacter; }
    }
    public bool UseUpperCharacters
    {
        get { return m_blnUseUpperCharacter; }
    }

    public bool UseNumberCharacters
    {
        get { return m_blnUseNumberCharacters; }
    }

    public bool UseSpecialCharacters
    {
        get { return m_blnUseSpecialCharacters; }
    }
    #endregion
}
