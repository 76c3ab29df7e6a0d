/*
 * Handles a security exception raised during single sign-on login, choosing one of three responses
 * from the exception's exact runtime type. The two account-level types get an error box only. Ten
 * listed password types open a change-password dialog, whose outcome decides the result and may
 * trigger a fresh login, account disabling or closing the session. Any other type gets an error
 * box and a false result. The four Validate overloads repeat this logic and differ only in whether
 * a ticket is passed back by ref and whether the caller sets the dialog's save-password option.
 */
using System;
using System.Text;
using AlnoLix.Resource;
using QuateTo.Controls;
using AlnoLix.ServerLibrary;
using AlnoLix.SSO;
using QuateTo.Tools.Authentication;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Holds only static methods; callers call Validate, check the bool it returns, then read the
    /// out values it filled.
    /// </summary>
    public class LoginValidator
    {
        /// <summary>
        /// Internal, so code outside this assembly cannot create an instance; every member here is
        /// static and needs none.
        /// </summary>
        internal LoginValidator()
        {
        }

        /// <summary>
        /// On a successful change, sTicket gets either a fresh ticket from logging in with the new
        /// password or, if the session is already connected, the dialog's ticket; on every other
        /// path it keeps the caller's value.
        /// </summary>
        public static bool Validate(SSOSecurityValidatorException secExp, AuthenticationCredentials cred, SSOAuthentication oSSOAuth, ref String sTicket, out String sNewPassword, out bool bSavePassword)
        {
            // Starts true so that only the refused or failing branches below need to clear it.
            bool bValidateResult = true;
            // These defaults mean a caller whose password was not changed keeps using the old
            // password and saves nothing.
            sNewPassword = cred.Password;
            bSavePassword = false;
            try
            {
                // Matching compares exact types through GetType, so a subclass of any listed
                // exception is not matched and falls to the last else branch. For these two types
                // the message is shown and the result stays true.
                if ((secExp.GetType() == typeof(AccountDisabledException)) ||
                    (secExp.GetType() == typeof(BadLoginCountException)))
                {
                    CommonBox.ShowCritical(
                    StringResource.Singleton.GetString("Err_ErrorTitle"),
                    secExp.Message,
                    (System.Exception)secExp,
                    CommonBoxButtons.Continue,
                    CommonBoxDefaultButton.Button1, null);
                }
                else if ((secExp.GetType() == typeof(PasswordExpiredException)) ||
                    (secExp.GetType() == typeof(ForceNewPasswordException)) ||
                    (secExp.GetType() == typeof(PasswordCaseSensitiveException)) ||
                    (secExp.GetType() == typeof(PasswordMinimumLenghtException)) ||
                    (secExp.GetType() == typeof(PasswordMaximumLenghtException)) ||
                    (secExp.GetType() == typeof(TooManyRepeatedCharactersException)) ||
                    (secExp.GetType() == typeof(StrongPasswordLowercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordUppercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordNumericCharacterException)) ||
                    (secExp.GetType() == typeof(StrongPasswordSpecialCharacterException))
                    )
                {
                    // The dialog's PasswordChanged, NewPassword, SavePassword, Ticket and
                    // DisableAccount properties are read only after ShowDialog returns.
                    frmChangePassword frm = new frmChangePassword(oSSOAuth, cred, (SSOSecurityValidatorException)secExp);
                    frm.ShowDialog();
                    if (frm.PasswordChanged)
                    {
                        // The out values are set before the re-login. Example: the dialog accepts
                        // a new password and Login then throws, so Validate returns false with
                        // sNewPassword already holding the new password and bSavePassword holding
                        // the dialog's choice.
                        sNewPassword = frm.NewPassword;
                        bSavePassword = frm.SavePassword;
                        // If the dialog left the session unconnected, log in again with the new
                        // password to obtain a ticket; otherwise the dialog's own ticket is used.
                        if (!oSSOAuth.Connected)
                        {
                            if (frm.PasswordChanged)
                            {
                                try
                                {
                                    sTicket = oSSOAuth.Login(cred.UserName, frm.NewPassword); 
                                }
                                catch
                                {
                                    // A failed re-login only clears the result; the exception does
                                    // not reach the caller.
                                    bValidateResult = false;
                                }
                            }
                        }
                        else
                        {
                            sTicket = frm.Ticket;
                        }

                    }
                    else
                    {
                        //Se precisar desabilitar a conta
                        if (frm.DisableAccount)
                        {
                            // Uses the password from cred, because no new password was accepted in
                            // the dialog.
                            oSSOAuth.LoginAndDisableAccount(cred.UserName, cred.Password);
                        }
                        //Se estiver autenticado é preciso fechar a conta
                        if (oSSOAuth.Connected)
                        {
                            oSSOAuth.Close();
                        }
                        // Declining the change returns false whether or not the account was
                        // disabled or the session closed.
                        bValidateResult = false;
                    }
                }
                else
                {
                    // Any type not in the two lists above ends here, including subclasses of
                    // listed types.
                    bValidateResult = false;
                    CommonBox.ShowCritical(
                        StringResource.Singleton.GetString("Err_ErrorTitle"),
                        secExp.Message,
                        (System.Exception)secExp,
                        CommonBoxButtons.Continue,
                        CommonBoxDefaultButton.Button1, null);
                }
            }
            catch (Exception)
            {
                // Also catches exceptions from the dialog, LoginAndDisableAccount and Close; out
                // values set before the throw keep whatever they held.
                bValidateResult = false;
            }
            return bValidateResult;
        }

        /// <summary>
        /// Same flow as the first overload but with no ticket to hand back: after a password
        /// change, the login with the new password acts only on oSSOAuth, and the value Login
        /// returns is dropped.
        /// </summary>
        public static bool Validate(SSOSecurityValidatorException secExp, AuthenticationCredentials cred, SSOAuthentication oSSOAuth, out String sNewPassword, out bool bSavePassword)
        {
            bool bValidateResult = true;
            sNewPassword = cred.Password;
            bSavePassword = false;
            try
            {
                if ((secExp.GetType() == typeof(AccountDisabledException)) ||
                    (secExp.GetType() == typeof(BadLoginCountException)))
                {
                    CommonBox.ShowCritical(
                    StringResource.Singleton.GetString("Err_ErrorTitle"),
                    secExp.Message,
                    (System.Exception)secExp,
                    CommonBoxButtons.Continue,
                    CommonBoxDefaultButton.Button1, null);
                }
                else if ((secExp.GetType() == typeof(PasswordExpiredException)) ||
                    (secExp.GetType() == typeof(ForceNewPasswordException)) ||
                    (secExp.GetType() == typeof(PasswordCaseSensitiveException)) ||
                    (secExp.GetType() == typeof(PasswordMinimumLenghtException)) ||
                    (secExp.GetType() == typeof(PasswordMaximumLenghtException)) ||
                    (secExp.GetType() == typeof(TooManyRepeatedCharactersException)) ||
                    (secExp.GetType() == typeof(StrongPasswordLowercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordUppercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordNumericCharacterException)) ||
                    (secExp.GetType() == typeof(StrongPasswordSpecialCharacterException))
                    )
                {
                    frmChangePassword frm = new frmChangePassword(oSSOAuth, cred, (SSOSecurityValidatorException)secExp);
                    frm.ShowDialog();
                    if (frm.PasswordChanged)
                    {
                        sNewPassword = frm.NewPassword;
                        bSavePassword = frm.SavePassword;
                        // A single combined condition stands in for the nested checks of the
                        // ticket overloads; when the session is already connected, nothing more
                        // happens after reading the dialog's values.
                        if (!oSSOAuth.Connected && frm.PasswordChanged)
                        {
                            try
                            {
                                oSSOAuth.Login(cred.UserName, frm.NewPassword);
                            }
                            catch
                            {
                                // As in the other overloads, a failed login here still leaves
                                // sNewPassword and bSavePassword holding the dialog's values.
                                bValidateResult = false;
                            }
                        }
                    }
                    else
                    {
                        //Se precisar desabilitar a conta
                        if (frm.DisableAccount)
                        {
                            // Disabling is done with the credentials the caller originally tried,
                            // not with anything typed in the dialog.
                            oSSOAuth.LoginAndDisableAccount(cred.UserName, cred.Password);
                        }
                        //Se estiver autenticado é preciso fechar a conta
                        if (oSSOAuth.Connected)
                        {
                            oSSOAuth.Close();
                        }
                        bValidateResult = false;
                    }
                }
                else
                {
                    // As in the ticket overloads, an unrecognised error type shows the
                    // message here and makes the result false.
                    bValidateResult = false;
                    CommonBox.ShowCritical(
                        StringResource.Singleton.GetString("Err_ErrorTitle"),
                        secExp.Message,
                        (System.Exception)secExp,
                        CommonBoxButtons.Continue,
                        CommonBoxDefaultButton.Button1, null);
                }
            }
            catch (Exception)
            {
                // Any exception thrown from the branches above turns the result false.
                bValidateResult = false;
            }
            return bValidateResult;
        }
        /// <summary>
        /// Ticket overload that also passes bShowSavePassword to the dialog; apart from that one
        /// call it follows the first overload step for step.
        /// </summary>
        public static bool Validate(SSOSecurityValidatorException secExp, AuthenticationCredentials cred, SSOAuthentication oSSOAuth, ref String sTicket, out String sNewPassword, out bool bSavePassword, bool bShowSavePassword)
        {
            bool bValidateResult = true;
            sNewPassword = cred.Password;
            bSavePassword = false;
            try
            {
                if ((secExp.GetType() == typeof(AccountDisabledException)) ||
                    (secExp.GetType() == typeof(BadLoginCountException)))
                {
                    CommonBox.ShowCritical(
                    StringResource.Singleton.GetString("Err_ErrorTitle"),
                    secExp.Message,
                    (System.Exception)secExp,
                    CommonBoxButtons.Continue,
                    CommonBoxDefaultButton.Button1, null);
                }
                else if ((secExp.GetType() == typeof(PasswordExpiredException)) ||
                    (secExp.GetType() == typeof(ForceNewPasswordException)) ||
                    (secExp.GetType() == typeof(PasswordCaseSensitiveException)) ||
                    (secExp.GetType() == typeof(PasswordMinimumLenghtException)) ||
                    (secExp.GetType() == typeof(PasswordMaximumLenghtException)) ||
                    (secExp.GetType() == typeof(TooManyRepeatedCharactersException)) ||
                    (secExp.GetType() == typeof(StrongPasswordLowercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordUppercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordNumericCharacterException)) ||
                    (secExp.GetType() == typeof(StrongPasswordSpecialCharacterException))
                    )
                {
                    frmChangePassword frm = new frmChangePassword(oSSOAuth, cred, (SSOSecurityValidatorException)secExp);
                    // Applied before ShowDialog, so the option is in place when the dialog opens.
                    frm.ShowSavePassword(bShowSavePassword);
                    frm.ShowDialog();
                    if (frm.PasswordChanged)
                    {
                        sNewPassword = frm.NewPassword;
                        // Whatever bShowSavePassword was, bSavePassword stays false unless the
                        // dialog reports a change.
                        bSavePassword = frm.SavePassword;
                        if (!oSSOAuth.Connected)
                        {
                            if (frm.PasswordChanged)
                            {
                                try
                                {
                                    sTicket = oSSOAuth.Login(cred.UserName, frm.NewPassword);
                                }
                                catch
                                {
                                    bValidateResult = false;
                                }
                            }
                        }
                        else
                        {
                            // The session is connected after the dialog, so the ticket the dialog
                            // holds is used instead of logging in a second time.
                            sTicket = frm.Ticket;
                        }
                    }
                    else
                    {
                        //Se precisar desabilitar a conta
                        if (frm.DisableAccount)
                        {
                            oSSOAuth.LoginAndDisableAccount(cred.UserName, cred.Password);
                        }
                        //Se estiver autenticado é preciso fechar a conta
                        if (oSSOAuth.Connected)
                        {
                            oSSOAuth.Close();
                        }
                        // Returned false together with the unchanged caller ticket and the
                        // original password in sNewPassword.
                        bValidateResult = false;
                    }
                }
                else
                {
                    bValidateResult = false;
                    CommonBox.ShowCritical(
                        StringResource.Singleton.GetString("Err_ErrorTitle"),
                        secExp.Message,
                        (System.Exception)secExp,
                        CommonBoxButtons.Continue,
                        CommonBoxDefaultButton.Button1, null);
                }
            }
            catch (Exception)
            {
                // Exceptions from the dialog or from oSSOAuth calls end up here and make the
                // result false.
                bValidateResult = false;
            }
            return bValidateResult;
        }
        /// <summary>
        /// This matches the overload without a ticket, plus control over the save-password option.
        /// Unrecognised error types make the result false here.
        /// </summary>
        public static bool Validate(SSOSecurityValidatorException secExp, AuthenticationCredentials cred, SSOAuthentication oSSOAuth, out String sNewPassword, out bool bSavePassword, bool bShowSavePassword)
        {
            // Starts true; as in the other overloads, only the account-level branch and a
            // successful change keep it.
            bool bValidateResult = true;
            sNewPassword = cred.Password;
            bSavePassword = false;
            try
            {
                if ((secExp.GetType() == typeof(AccountDisabledException)) ||
                    (secExp.GetType() == typeof(BadLoginCountException)))
                {
                    CommonBox.ShowCritical(
                    StringResource.Singleton.GetString("Err_ErrorTitle"),
                    secExp.Message,
                    (System.Exception)secExp,
                    CommonBoxButtons.Continue,
                    CommonBoxDefaultButton.Button1, null);
                }
                else if ((secExp.GetType() == typeof(PasswordExpiredException)) ||
                    (secExp.GetType() == typeof(ForceNewPasswordException)) ||
                    (secExp.GetType() == typeof(PasswordCaseSensitiveException)) ||
                    (secExp.GetType() == typeof(PasswordMinimumLenghtException)) ||
                    (secExp.GetType() == typeof(PasswordMaximumLenghtException)) ||
                    (secExp.GetType() == typeof(TooManyRepeatedCharactersException)) ||
                    (secExp.GetType() == typeof(StrongPasswordLowercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordUppercaseException)) ||
                    (secExp.GetType() == typeof(StrongPasswordNumericCharacterException)) ||
                    (secExp.GetType() == typeof(StrongPasswordSpecialCharacterException))
                    )
                {
                    frmChangePassword frm = new frmChangePassword(oSSOAuth, cred, (SSOSecurityValidatorException)secExp);
                    // Unlike the other overload without a ticket, this one lets the caller choose
                    // the dialog's save-password setting.
                    frm.ShowSavePassword(bShowSavePassword);
                    frm.ShowDialog();
                    if (frm.PasswordChanged)
                    {
                        sNewPassword = frm.NewPassword;
                        bSavePassword = frm.SavePassword;
                        if (!oSSOAuth.Connected)
                        {
                            if (frm.PasswordChanged)
                            {
                                try
                                {
                                    // The return value of Login is not kept here, because there is
                                    // no ticket parameter; only whether it throws affects the
                                    // result.
                                    oSSOAuth.Login(cred.UserName, frm.NewPassword);
                                }
                                catch
                                {
                                    bValidateResult = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        //Se precisar desabilitar a conta
                        if (frm.DisableAccount)
                        {
                            oSSOAuth.LoginAndDisableAccount(cred.UserName, cred.Password);
                        }
                        //Se estiver autenticado é preciso fechar a conta
                        if (oSSOAuth.Connected)
                        {
                            oSSOAuth.Close();
                        }
                        // Declining the change, with or without disabling the account, yields
                        // false.
                        bValidateResult = false;
                    }
                }
                else
                {
                    // An unrecognised error type shows the message and sets the result to
                    // false.
                    bValidateResult = false;
                    CommonBox.ShowCritical(
                        StringResource.Singleton.GetString("Err_ErrorTitle"),
                        secExp.Message,
                        (System.Exception)secExp,
                        CommonBoxButtons.Continue,
                        CommonBoxDefaultButton.Button1, null);

                }
            }
            catch (Exception)
            {
                // Out values assigned before an exception here are returned as they were when it
                // was thrown.
                bValidateResult = false;
            }
            return bValidateResult;
        }

    }
}
