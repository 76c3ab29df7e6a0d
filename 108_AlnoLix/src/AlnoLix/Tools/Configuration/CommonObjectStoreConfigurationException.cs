/*
 * Defines the exception types raised by the configuration and object store code. Each is a
 * DWCoreException built from its own DWCoreErrorLevel value cast to int and a message. Most take
 * the message from the Strings_Exceptions resources, and some insert arguments into it. The first
 * three take a message from the caller instead. Overloads that accept an inner exception pass it
 * to the base between the code and the message.
 */
using System;
using System.Security;
using ZalneZa.Common.Extenders;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Tools.Configuration
{
    [Serializable]
    public class CommonObjectStoreConfigurationException : DWCoreException
    {
        public CommonObjectStoreConfigurationException(string message) : base((int)DWCoreErrorLevel.CommonObjectStoreConfigurationException, message) {}
    }

    [Serializable]
    public class CommonObjectStoreDatabaseException : DWCoreException
    {
        /// <summary>
        /// No resource is consulted here, and a null message is handed to the base unchanged.
        /// </summary>
        public CommonObjectStoreDatabaseException(string message) : base((int)DWCoreErrorLevel.CommonObjectStoreDatabaseException, message) { }
    }

    [Serializable]
    public class CommonObjectStoreException : DWCoreException
    {
        public CommonObjectStoreException(string message) : base((int)DWCoreErrorLevel.CommonObjectStoreException, message) { }
    }

    [Serializable]
    public class DWCoreToolsConfigurationInvalidNameException : DWCoreException
    {
        /// <summary>
        /// Takes no arguments, so the message is the fixed resource text with nothing inserted.
        /// </summary>
        public DWCoreToolsConfigurationInvalidNameException() : base((int)DWCoreErrorLevel.DWCoreToolsConfigurationInvalidNameException, Strings_Exceptions.Exp_DWCoreToolsConfigurationInvalidName) { }
    }

    [Serializable]
    public class DWCoreToolsConfigurationEmptyConnectionStringException : DWCoreException
    {
        public DWCoreToolsConfigurationEmptyConnectionStringException() : base((int)DWCoreErrorLevel.DWCoreToolsConfigurationEmptyConnectionStringException, Strings_Exceptions.Exp_DWCoreToolsConfigurationEmptyConnectionStringException) { }
    }

    [Serializable]
    public class DWCoreToolsConfigurationBadLogFilterValueException : DWCoreException
    {
        /// <summary>
        /// The error code member here is DWCoreToolsConfigurationBadLogFilterValue, without the
        /// Exception suffix that the resource name carries.
        /// </summary>
        public DWCoreToolsConfigurationBadLogFilterValueException() : base((int)DWCoreErrorLevel.DWCoreToolsConfigurationBadLogFilterValue, Strings_Exceptions.Exp_DWCoreToolsConfigurationBadLogFilterValueException) { }
    }

    [Serializable]
    public class DWCoreToolsConfigurationBadLogFilterMatchException : DWCoreException
    {
        public DWCoreToolsConfigurationBadLogFilterMatchException() : base((int)DWCoreErrorLevel.DWCoreToolsConfigurationBadLogFilterMatchException, Strings_Exceptions.Exp_DWCoreToolsConfigurationBadLogFilterMatchException) { }
    }

    [Serializable]
    public class DWCoreToolsConfigurationFilterIDOverflowException : DWCoreException
    {
        public DWCoreToolsConfigurationFilterIDOverflowException() : base((int)DWCoreErrorLevel.DWCoreToolsConfigurationFilterIDOverflowException, Strings_Exceptions.Exp_DWCoreToolsConfigurationFilterIDOverflowException) { }
        /// <summary>
        /// Keeps the same code and text as the parameterless form but chains the causing exception
        /// as inner.
        /// </summary>
        public DWCoreToolsConfigurationFilterIDOverflowException(Exception inner) : base((int)DWCoreErrorLevel.DWCoreToolsConfigurationFilterIDOverflowException, inner, Strings_Exceptions.Exp_DWCoreToolsConfigurationFilterIDOverflowException) { }
    }

    [Serializable]
    public class DWCoreToolsConfigurationFilterIDInvalidException : DWCoreException
    {
        /// <summary>
        /// Calls String.Format directly, so the resource text is formatted with the id as argument
        /// 0.
        /// </summary>
        public DWCoreToolsConfigurationFilterIDInvalidException(string id) : base((int)DWCoreErrorLevel.DWCoreToolsConfigurationFilterIDInvalidException, String.Format(Strings_Exceptions.Exp_DWCoreToolsConfigurationFilterIDInvalidException, id)) { }
    }

    [Serializable]
    public class CommonObjectStoreAlreadyExistException : DWCoreException
    {
        /// <summary>
        /// The name is kept only in the Name property and not in the message, so a handler must
        /// read Name to learn which name collided.
        /// </summary>
        public CommonObjectStoreAlreadyExistException(string name) : base((int)DWCoreErrorLevel.CommonObjectStoreAlreadyExistException, Strings_Exceptions.Exp_DWCoreToolsCommonObjectStoreAlreadyExistException)
        {
            this.Name = name;
        }
        /// <summary>
        /// The private setter means Name is set only once, by the constructor.
        /// </summary>
        public string Name { get; private set; }
    }

    [Serializable]
    public class InvalidRegistryAccessException : DWCoreException
    {
        public InvalidRegistryAccessException() : base((int)DWCoreErrorLevel.InvalidRegistryAccessException, Strings_Exceptions.Exp_DWCoreToolsInvalidRegistryAccessException) { }
        public InvalidRegistryAccessException(Exception inner) : base((int)DWCoreErrorLevel.InvalidRegistryAccessException, inner, Strings_Exceptions.Exp_DWCoreToolsInvalidRegistryAccessException) { }
    }

    [Serializable]
    public class InvalidComputerForLogServiceException : DWCoreException
    {
        /// <summary>
        /// Takes no arguments and carries no computer name, so the message cannot say which
        /// computer was rejected.
        /// </summary>
        public InvalidComputerForLogServiceException() : base((int)DWCoreErrorLevel.InvalidComputerForLogServiceException, Strings_Exceptions.Exp_DWCoreToolsInvalidComputerForLogServiceException) { }
    }
    [Serializable]
    public class InvalidPortNumberException : DWCoreException
    {
        /// <summary>
        /// No port value is carried; the message is the fixed resource text.
        /// </summary>
        public InvalidPortNumberException() : base((int)DWCoreErrorLevel.InvalidPortNumberException, Strings_Exceptions.Exp_DWCoreToolsInvalidPortNumberException) { }
    }

    [Serializable]
    public class InvalidFileOrPathNameException : DWCoreException
    {
        /// <summary>
        /// The code member is InvalidFileOrPathName and the resource is
        /// Exp_InvalidFileOrPathNameException, both without the DWCoreTools prefix most members
        /// here carry.
        /// </summary>
        public InvalidFileOrPathNameException() : base((int)DWCoreErrorLevel.InvalidFileOrPathName, Strings_Exceptions.Exp_InvalidFileOrPathNameException) { }
    }

    [Serializable]
    public class InvalidMaximumFileSizeException : DWCoreException
    {
        /// <summary>
        /// min and max are passed to RFormat on the resource text in that order, so min 1 and max
        /// 100 become arguments 0 and 1.
        /// </summary>
        public InvalidMaximumFileSizeException(int min, int max) : base((int)DWCoreErrorLevel.InvalidMaximumFileSizeException, Strings_Exceptions.Exp_InvalidMaximumFileSizeException.RFormat(min, max)) { }
    }

    [Serializable]
    public class InvalidMaximumFileCountException : DWCoreException
    {
        /// <summary>
        /// Uses the same argument order as the file size exception, min first and then max.
        /// </summary>
        public InvalidMaximumFileCountException(int min, int max) : base((int)DWCoreErrorLevel.InvalidMaximumFileCountException, Strings_Exceptions.Exp_InvalidMaximumFileCountException.RFormat(min, max)) { }
    }

    [Serializable]
    public class ValueIsNullOrEmptyException : DWCoreException
    {
        /// <summary>
        /// Reports no field name; the message is the same fixed text wherever it is thrown.
        /// </summary>
        public ValueIsNullOrEmptyException() : base((int)DWCoreErrorLevel.ValueIsNullOrEmptyException, Strings_Exceptions.Exp_ValueIsNullOrEmptyException) { }
    }

    [Serializable]
    public class StringValueIsTooLongException : DWCoreException
    {
        /// <summary>
        /// Only the maximum is given to RFormat, so the actual length does not appear in the
        /// message.
        /// </summary>
        public StringValueIsTooLongException(int max) : base((int)DWCoreErrorLevel.StringValueIsTooLongException, Strings_Exceptions.Exp_StringValueIsTooLongException.RFormat(max)) { }
    }

    [Serializable]
    public class NoAdministrationAccessToRegistrationServiceException : DWCoreException
    {
        /// <summary>
        /// The configuration name is the single argument given to RFormat.
        /// </summary>
        public NoAdministrationAccessToRegistrationServiceException(string configurationName) : base((int)DWCoreErrorLevel.NoAdministrationAccessToRegistrationServiceException, Strings_Exceptions.Exp_NoAdministrationAccessToRegistrationServiceException.RFormat(configurationName)) { }
    }

    [Serializable]
    public class InvalidServiceUrlException : DWCoreException
    {
        public InvalidServiceUrlException() : base((int)DWCoreErrorLevel.InvalidServiceUrlException, Strings_Exceptions.Exp_InvalidServiceUrlException) { }
        /// <summary>
        /// Keeps the cause as inner exception, while the message stays the resource text and does
        /// not include the URL that failed.
        /// </summary>
        public InvalidServiceUrlException(Exception inner) : base((int)DWCoreErrorLevel.InvalidServiceUrlException, inner, Strings_Exceptions.Exp_InvalidServiceUrlException) { }
    }

    [Serializable]
    public class ReadonlyConfigurationException : DWCoreException
    {
        public ReadonlyConfigurationException() : base((int)DWCoreErrorLevel.ReadonlyConfigurationException, Strings_Exceptions.Exp_ReadonlyConfigurationException) { }
    }

    [Serializable]
    public class RegistrationServiceAccessException : DWCoreException
    {
        /// <summary>
        /// source is formatted into the message; the second overload adds the cause as inner
        /// exception with the same text.
        /// </summary>
        public RegistrationServiceAccessException(string source) : base((int)DWCoreErrorLevel.RegistrationServiceAccessException, Strings_Exceptions.Exp_RegistrationServiceAccessException.RFormat(source)) { }
        public RegistrationServiceAccessException(string source, Exception inner) : base((int)DWCoreErrorLevel.RegistrationServiceAccessException, inner, Strings_Exceptions.Exp_RegistrationServiceAccessException.RFormat(source)) { }
    }

    [Serializable]
    public class InvalidConfigurationVersionException : DWCoreException
    {
        public InvalidConfigurationVersionException() : base((int)DWCoreErrorLevel.InvalidConfigurationVersionException, Strings_Exceptions.Exp_InvalidConfigurationVersionException) { }
    }
}
