/*
 * Turns each configuration failure into a RepositoryRegistrationConfigurationException that
 * carries the offending Type and a message from the Strings_Exceptions resources. Every method
 * throws and none returns normally. Because the return type is void, the compiler still treats
 * each call as returning, so a caller that must assign a value or leave a branch needs its own
 * return or throw after the call. Overloads that take an Exception pass it on as the inner
 * exception, which keeps the original cause and its stack trace.
 */
using System;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.OldClient.Configuration {
	/// <summary>
	/// Holds no fields, so no state is shared between calls and the helpers can be called in any
	/// order.
	/// </summary>
	internal static class ConfigurationExceptionThrower {
		public static void BadLogFilterValue(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_DWCoreToolsConfigurationBadLogFilterValueException);
		}
		public static void BadLogFilterMatch(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_DWCoreToolsConfigurationBadLogFilterMatchException);
		}
		public static void FilterIdOverflow(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_DWCoreToolsConfigurationFilterIDOverflowException);
		}
		/// <summary>
		/// Uses the same message as the overload above and attaches the caught exception as the
		/// inner exception.
		/// </summary>
		public static void FilterIdOverflow(Type type, Exception inner) {
		    throw new RepositoryRegistrationConfigurationException(type, inner, Strings_Exceptions.Exp_DWCoreToolsConfigurationFilterIDOverflowException);
		}
		/// <summary>
		/// The id fills the template's placeholder through string.Format; a null id becomes empty
		/// text in the message.
		/// </summary>
		public static void FilterIdInvalid(Type type, string id) {
		    throw new RepositoryRegistrationConfigurationException(type, string.Format(Strings_Exceptions.Exp_DWCoreToolsConfigurationFilterIDInvalidException, id));
		}
		public static void InvalidRegistryAccess(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_DWCoreToolsInvalidRegistryAccessException);
		}
		public static void InvalidRegistryAccess(Type type, Exception inner) {
		    throw new RepositoryRegistrationConfigurationException(type, inner, Strings_Exceptions.Exp_DWCoreToolsInvalidRegistryAccessException);
		}
		public static void InvalidComputerForLogService(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_DWCoreToolsInvalidComputerForLogServiceException);
		}
		public static void InvalidPortNumber(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_DWCoreToolsInvalidPortNumberException);
		}
		public static void InvalidFileOrPathName(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_InvalidFileOrPathNameException);
		}
		/// <summary>
		/// Only the bounds are passed to RFormat on the template, for example min 1 and max 100.
		/// The rejected value itself does not appear in the message.
		/// </summary>
		public static void InvalidMaximumFileSize(Type type, int min, int max) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_InvalidMaximumFileSizeException.RFormat(min, max));
		}
		public static void InvalidMaximumFileCount(Type type, int min, int max) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_InvalidMaximumFileCountException.RFormat(min, max));
		}
        /// <summary>
        /// The configuration name is passed to RFormat, so the message says which configuration
        /// lacked administration access.
        /// </summary>
        public static void NoAdministrationAccessToRegistrationService(Type type, string configurationName) {
            throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_NoAdministrationAccessToRegistrationServiceException.RFormat(configurationName));
        }
		public static void InvalidServiceUrl(Type type) {
		    throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_InvalidServiceUrlException);
		}
		public static void InvalidServiceUrl(Type type, Exception inner) {
		    throw new RepositoryRegistrationConfigurationException(type, inner, Strings_Exceptions.Exp_InvalidServiceUrlException);
		}
        public static void ReadonlyConfiguration(Type type) {
            throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_ReadonlyConfigurationException);
        }
        /// <summary>
        /// The source is formatted into the message text. The overload below adds the caught
        /// exception as the inner one.
        /// </summary>
        public static void RegistrationServiceAccess(Type type, string source) {
            throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_RegistrationServiceAccessException.RFormat(source));
        }
        public static void RegistrationServiceAccess(Type type, string source, Exception inner) {
            throw new RepositoryRegistrationConfigurationException(type, inner, Strings_Exceptions.Exp_RegistrationServiceAccessException.RFormat(source));
        }
        public static void InvalidConfigurationVersion(Type type) {
            throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_InvalidConfigurationVersionException);
        }
        /// <summary>
        /// The name is formatted into the message; the next overload also keeps the underlying
        /// failure as the inner exception.
        /// </summary>
        public static void RegistrationServiceCertificate(Type type, string name) {
            throw new RepositoryRegistrationConfigurationException(type, Strings_Exceptions.Exp_RegistrationServiceCertificateException.RFormat(name));
        }
		public static void RegistrationServiceCertificate(Type type, string name, Exception inner) {
            throw new RepositoryRegistrationConfigurationException(type, inner, Strings_Exceptions.Exp_RegistrationServiceCertificateException.RFormat(name));
		}
        /// <summary>
        /// The inner exception is a required argument, so every call wraps an existing failure. The
        /// name is formatted into the message.
        /// </summary>
        public static void ConfigurationLinksRemove(Type type, string name, Exception inner) {
            throw new RepositoryRegistrationConfigurationException(type, inner, Strings_Exceptions.Exp_ConfigurationLinksRemoveException.RFormat(name));
        }
	}
}
