/*
 * Defines the content exception family beneath ContentException. ImportException and
 * ExportException each fix their own log event id, while PackageException lets the caller pass one
 * and its sealed subclasses each pin a specific id from LogId. Every class repeats the same
 * constructor set and forwards it unchanged to the base: plain message, message with format
 * arguments, inner exception with message, and inner exception with message and arguments. Each
 * class also has a serialization constructor matching its Serializable attribute.
 * ImportConflictException reuses ImportException's id, so conflicts log under the same event as
 * other import errors.
 */
using System;
using System.Runtime.Serialization;


namespace ZalneZa.Common.Content
{
    /// <summary>Represents errors in import.</summary>
    /// <icon file="icons/status-exceptions.png" />
    [Serializable]
    public class ImportException : ContentException
    {
        /// <summary>Initializes a new instance of the ImportException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        public ImportException(Type type, string message) :
            base(type, LogId.PackageImport, message)
        { }

        /// <summary>Initializes a new instance of the ImportException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public ImportException(Type type, string message, params object[] args) :
            base(type, LogId.PackageImport, message, args)
        { }

        /// <summary>Initializes a new instance of the ImportException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public ImportException(Type type, Exception e, string message) :
            base(type, LogId.PackageImport, e, message)
        { }

        /// <summary>Initializes a new instance of the ImportException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public ImportException(Type type, Exception e, string message, params object[] args) :
            base(type, LogId.PackageImport, e, message, args)
        { }

        /// <summary>Initializes a new instance of the ImportException class with serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ImportException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>Represents import conflicts.</summary>
    /// <icon file="icons/status-exceptions.png" />
    [Serializable]
    public class ImportConflictException : ImportException
    {
        /// <summary>Initializes a new instance of the ImportConflictException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        public ImportConflictException(Type type, string message) :
            base(type, message)
        { }

        /// <summary>Initializes a new instance of the ImportConflictException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public ImportConflictException(Type type, string message, params object[] args) :
            base(type, message, args)
        { }

        /// <summary>Initializes a new instance of the ImportConflictException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public ImportConflictException(Type type, Exception e, string message) :
            base(type, e, message)
        { }

        /// <summary>Initializes a new instance of the ImportConflictException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public ImportConflictException(Type type, Exception e, string message, params object[] args) :
            base(type, e, message, args)
        { }

        /// <summary>Initializes a new instance of the ImportConflictException class with serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ImportConflictException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>Represents errors in export.</summary>
    /// <icon file="icons/status-exceptions.png" />
    [Serializable]
    public class ExportException : ContentException
    {
        /// <summary>Initializes a new instance of the ExportException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        public ExportException(Type type, string message) :
            base(type, LogId.PackageExport, message)
        { }

        /// <summary>Initializes a new instance of the ExportException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public ExportException(Type type, string message, params object[] args) :
            base(type, LogId.PackageExport, message, args)
        { }

        /// <summary>Initializes a new instance of the ExportException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public ExportException(Type type, Exception e, string message) :
            base(type, LogId.PackageExport, e, message)
        { }

        /// <summary>Initializes a new instance of the ExportException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public ExportException(Type type, Exception e, string message, params object[] args) :
            base(type, LogId.PackageExport, e, message, args)
        { }

        /// <summary>Initializes a new instance of the ExportException class with serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ExportException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>A general exception for handling content package errors.</summary>
    /// <icon file="icons/status-exceptions.png" />
    [Serializable]
    public class PackageException : ContentException
    {
        /// <summary>Initializes a new instance of the PackageException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="eventId">Event id to be logged with the exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageException(Type type, int eventId, string message) :
            base(type, eventId, message)
        { }

        /// <summary>Initializes a new instance of the PackageException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="eventId">Event id to be logged with the exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageException(Type type, int eventId, string message, params object[] args) :
            base(type, eventId, message, args)
        { }

        /// <summary>Initializes a new instance of the PackageException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="eventId">Event id to be logged with the exception.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageException(Type type, int eventId, Exception e, string message) :
            base(type, eventId, e, message)
        { }

        /// <summary>Initializes a new instance of the PackageException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="eventId">Event id to be logged with the exception.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageException(Type type, int eventId, Exception e, string message, params object[] args) :
            base(type, eventId, e, message, args)
        { }

        /// <summary>Initializes a new instance of the PackageException class with serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected PackageException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>
    /// Content errors in a package log under LogId.PackageContent, which is 506 with First at 500.
    /// The class is sealed, and its serialization constructor is private, so that constructor is
    /// reached only through deserialization and no subclass can call it.
    /// </summary>
    [Serializable]
    public sealed class PackageContentException : PackageException
    {
        /// <summary>Initializes a new instance of the PackageContentException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageContentException(Type type, string message) :
            base(type, LogId.PackageContent, message)
        { }

        /// <summary>Initializes a new instance of the PackageContentException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageContentException(Type type, string message, params object[] args) :
            base(type, LogId.PackageContent, message, args)
        { }

        /// <summary>Initializes a new instance of the PackageContentException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageContentException(Type type, Exception e, string message) :
            base(type, LogId.PackageContent, e, message)
        { }

        /// <summary>Initializes a new instance of the PackageContentException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageContentException(Type type, Exception e, string message, params object[] args) :
            base(type, LogId.PackageContent, e, message, args)
        { }

        /// <summary>Initializes serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private PackageContentException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>
    /// Ties every constructor form to LogId.PackageTask, which is 505 with First at 500, and
    /// otherwise forwards the type, inner exception, message and arguments unchanged to
    /// PackageException.
    /// </summary>
    [Serializable]
    public sealed class PackageConfigTaskException : PackageException
    {
        /// <summary>Initializes a new instance of the PackageConfigTaskException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageConfigTaskException(Type type, string message) :
            base(type, LogId.PackageTask, message)
        { }

        /// <summary>Initializes a new instance of the PackageConfigTaskException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageConfigTaskException(Type type, string message, params object[] args) :
            base(type, LogId.PackageTask, message, args)
        { }

        /// <summary>Initializes a new instance of the PackageConfigTaskException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageConfigTaskException(Type type, Exception e, string message) :
            base(type, LogId.PackageTask, e, message)
        { }

        /// <summary>Initializes a new instance of the PackageConfigTaskException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageConfigTaskException(Type type, Exception e, string message, params object[] args) :
            base(type, LogId.PackageTask, e, message, args)
        { }

        /// <summary>Initializes serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private PackageConfigTaskException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>
    /// The only message constructor is private, so instances come solely from TooOld or TooNew and
    /// version errors are limited to those two fixed texts. All log under LogId.PackageVersion,
    /// which is 504, and neither factory takes an inner exception.
    /// </summary>
    [Serializable]
    public sealed class PackageVersionException : PackageException
    {
        /// <summary>Initializes a new instance of the PackageVersionException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        private PackageVersionException(Type type, string message, params object[] args) :
            base(type, LogId.PackageVersion, message, args)
        { }

        /// <summary>
        /// The package version is passed as format argument {0} and the supported version as {1}.
        /// For example, TooOld(type, 1, 2) supplies 1 as the too-old package version and 2 as the
        /// lowest supported one. The exception is returned rather than thrown, so the caller writes
        /// the throw.
        /// </summary>
        public static PackageVersionException TooOld(Type type, int packageVersion, int supportedVersion)
        {
            return new PackageVersionException(type, "The package version '{0}' is too old. The application supports packages of version {1} at least.", packageVersion, supportedVersion);
        }

        /// <summary>
        /// Mirrors TooOld for the upper bound. TooNew(type, 3, 2) supplies 3 as the package version
        /// and 2 as the highest supported one.
        /// </summary>
        public static PackageVersionException TooNew(Type type, int packageVersion, int supportedVersion)
        {
            return new PackageVersionException(type, "The package version '{0}' is too new. The application supports packages of version {1} at most.", packageVersion, supportedVersion);
        }

        /// <summary>Initializes a new instance of the PackageVersionException class with serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private PackageVersionException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>
    /// Every constructor passes the fixed MainMessage as the format string and the caller's message
    /// as an argument, so manifest errors share one recognizable prefix. It logs under
    /// LogId.PackageFormat (503), the same id as PackageFormatException, so manifest problems group
    /// with format errors.
    /// </summary>
    [Serializable]
    public sealed class PackageManifestException : PackageException
    {
        /// <summary>
        /// The caller's message is passed as the argument for {0}, so it is placed after the colon.
        /// </summary>
        private const string MainMessage = "Package has an invalid manifest: {0}";

        /// <summary>Initializes a new instance of the PackageManifestException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageManifestException(Type type, string message) :
            base(type, LogId.PackageFormat, MainMessage, message)
        { }

        /// <summary>Initializes a new instance of the PackageManifestException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageManifestException(Type type, string message, params object[] args) :
            base(type, LogId.PackageFormat, MainMessage, message, args)
        { }

        /// <summary>Initializes a new instance of the PackageManifestException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageManifestException(Type type, Exception e, string message) :
            base(type, LogId.PackageFormat, e, MainMessage, message)
        { }

        /// <summary>Initializes a new instance of the PackageManifestException class with serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private PackageManifestException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }

    /// <summary>
    /// General format errors. Shares LogId.PackageFormat (503) with PackageManifestException, but
    /// passes the caller's message through as the format string itself, with no fixed prefix.
    /// </summary>
    [Serializable]
    public sealed class PackageFormatException : PackageException
    {
        /// <summary>Initializes a new instance of the PackageFormatException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageFormatException(Type type, string message) :
            base(type, LogId.PackageFormat, message)
        { }

        /// <summary>Initializes a new instance of the PackageFormatException class with a specified error message.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageFormatException(Type type, string message, params object[] args) :
            base(type, LogId.PackageFormat, message, args)
        { }

        /// <summary>Initializes a new instance of the PackageFormatException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public PackageFormatException(Type type, Exception e, string message) :
            base(type, LogId.PackageFormat, e, message)
        { }

        /// <summary>Initializes a new instance of the PackageFormatException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="type">The type of the exception thrower object.</param>
        /// <param name="e">The exception that is the cause of the current exception. If the innerException parameter is not null, the current exception is raised in a catch block that handles the inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public PackageFormatException(Type type, Exception e, string message, params object[] args) :
            base(type, LogId.PackageFormat, e, message, args)
        { }

        /// <summary>Initializes a new instance of the PackageFormatException class with serialized data.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private PackageFormatException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }
    }
}
