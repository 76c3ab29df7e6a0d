/*
 * Defines the serializable exceptions for SSO provider failures. Each derives from DWCoreException
 * and has its own code, 1700 through 1713 in declaration order, with its message taken from the
 * Strings_Exceptions resources. Constructors pass the code, an optional inner exception and the
 * resource text. Some add a caller message; others fill names or versions into the text through
 * RFormat.
 */
using System;

using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Repository.ServerLibrary;
using ZalneZa.Common.Extenders;


namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// Code 1700. The message overload passes the caller's text to the base constructor after the
    /// resource text.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderFileMissingException : DWCoreException
    {
        public DWCoreSsoProviderFileMissingException(String message)
            : base(1700, Strings_Exceptions.Exp_DWCoreSsoProviderFileMissingException, message) { }
        public DWCoreSsoProviderFileMissingException()
            : base(1700, Strings_Exceptions.Exp_DWCoreSsoProviderFileMissingException) { }
    }

    /// <summary>
    /// Code 1701, with empty, message and inner-exception forms. The inner form places the cause
    /// before the resource text in the base call.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderFileNotValidException : DWCoreException
    {
        public DWCoreSsoProviderFileNotValidException()
            : base(1701, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotValidException) { }
        public DWCoreSsoProviderFileNotValidException(String message)
            : base(1701, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotValidException, message) { }

        public DWCoreSsoProviderFileNotValidException(Exception inner)
            : base(1701, inner, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotValidException) { }
    }

    /// <summary>
    /// Code 1702, with the caller's text as an extra argument when given.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderFileNotImplemented : DWCoreException
    {
        public DWCoreSsoProviderFileNotImplemented()
            : base(1702, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotImplemented) { }
        public DWCoreSsoProviderFileNotImplemented(String message)
            : base(1702, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotImplemented, message) { }
    }

    /// <summary>
    /// Code 1703. The inner form keeps the underlying cause of the registration failure.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderNotRegistered : DWCoreException
    {
        public DWCoreSsoProviderNotRegistered()
            : base(1703, Strings_Exceptions.Exp_DWCoreSsoProviderNotRegistered) { }
        public DWCoreSsoProviderNotRegistered(Exception inner)
            : base(1703, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotRegistered) { }
    }

    /// <summary>
    /// Code 1704. The provider name is inserted into the resource text by RFormat before the base
    /// call.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderNotUpdated : DWCoreException
    {
        public DWCoreSsoProviderNotUpdated(string name)
            : base(1704, Strings_Exceptions.Exp_DWCoreSsoProviderNotUpdated.RFormat(name)) { }

        public DWCoreSsoProviderNotUpdated(string name, Exception inner)
            : base(1704, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotUpdated.RFormat(name)) { }
    }

    /// <summary>
    /// Code 1705, with an optional inner cause.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderNotUnregistered : DWCoreException
    {
        public DWCoreSsoProviderNotUnregistered()
            : base(1705, Strings_Exceptions.Exp_DWCoreSsoProviderNotUnregistered) { }
        public DWCoreSsoProviderNotUnregistered(Exception inner)
            : base(1705, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotUnregistered) { }
    }
    /// <summary>
    /// Code 1706. The name, current version and new version fill the resource text in that order.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderOlderVersion : DWCoreException
    {
        public DWCoreSsoProviderOlderVersion(string name, string version, string newVersion)
            : base(1706, Strings_Exceptions.Exp_DWCoreSsoProviderOlderVersion.RFormat(name, version, newVersion)) { }
    }

    /// <summary>
    /// Code 1707, thrown by SsoProvider.LoadAssembly. The empty form is used when no loaded copy
    /// matched, the inner form when loading threw.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderNotLoaded : DWCoreException
    {
        public DWCoreSsoProviderNotLoaded()
            : base(1707, Strings_Exceptions.Exp_DWCoreSsoProviderNotLoaded) { }
        public DWCoreSsoProviderNotLoaded(Exception inner)
            : base(1707, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotLoaded) { }
    }

    /// <summary>
    /// Code 1708, with its text taken from the Exp_DWCoreSsoCASError resource.
    /// </summary>
    [Serializable]
    public class DWCoreDorverenCASException : DWCoreException
    {
        public DWCoreDorverenCASException()
            : base(1708, Strings_Exceptions.Exp_DWCoreSsoCASError) { }
        public DWCoreDorverenCASException(Exception inner)
            : base(1708, inner, Strings_Exceptions.Exp_DWCoreSsoCASError) { }
    }

    /// <summary>
    /// Code 1709, with the provider name formatted into the text.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderDifferentType : DWCoreException
    {
        public DWCoreSsoProviderDifferentType(string name)
            : base(1709, Strings_Exceptions.Exp_DWCoreSsoProviderDiferentType.RFormat(name)) { }
    }

    /// <summary>
    /// Code 1710, with the name formatted in and an optional inner cause.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderAlreadyRegistered : DWCoreException
    {
        public DWCoreSsoProviderAlreadyRegistered(string name)
            : base(1710, Strings_Exceptions.Exp_DWCoreSsoProviderAlreadyRegistered.RFormat(name)) { }

        public DWCoreSsoProviderAlreadyRegistered(string name, Exception inner)
            : base(1710, inner, Strings_Exceptions.Exp_DWCoreSsoProviderAlreadyRegistered.RFormat(name)) { }
    }

    /// <summary>
    /// Code 1711, with the name formatted in and an optional inner cause.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderNotSaved : DWCoreException
    {
        public DWCoreSsoProviderNotSaved(string name)
            : base(1711, Strings_Exceptions.Exp_DWCoreSsoProviderNotSaved.RFormat(name)) { }

        public DWCoreSsoProviderNotSaved(string name, Exception inner)
            : base(1711, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotSaved.RFormat(name)) { }
    }

    /// <summary>
    /// Code 1712. Both provider names fill the text, first then second.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderRegisterDifferentTypes : DWCoreException
    {
        public DWCoreSsoProviderRegisterDifferentTypes(string firstName, string secondName)
            : base(1712, Strings_Exceptions.Exp_DWCoreSsoProviderRegisterDiferentType.RFormat(firstName, secondName)) { }
    }
    
    /// <summary>
    /// Code 1713, which has only an inner-exception form, so it always carries the cause.
    /// </summary>
    [Serializable]
    public class DWCoreSsoProviderNotValidAuthentication : DWCoreException
    {
        public DWCoreSsoProviderNotValidAuthentication(Exception inner)
            : base(1713, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotValidAuthentication) { }
    }
}
