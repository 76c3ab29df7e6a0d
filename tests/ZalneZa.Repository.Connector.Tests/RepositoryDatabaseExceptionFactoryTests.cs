/*
 * Drives the repository's database exception factory with a fake provider exception and checks the
 * exceptions it builds. The nested Factory supplies the provider's error codes and reads the code,
 * the check-in flag and the error list straight off ProviderException. Map exposes the protected
 * CreateException to the tests. Each provider error becomes one RepositoryDatabaseException: the
 * first is outermost and later ones become inner exceptions. A code together with the check-in
 * flag, or the XML in a message, chooses the error type.
 */
using System.Collections.Generic;
using System.Data.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Connector;
using Xunit;

namespace ZalneZa.Repository.Connector.Tests
{
    /// <summary>
    /// A provider error list turned into the repository's exception chain, with the error codes a
    /// provider factory names (here PostgreSQL's).
    /// </summary>
    public class RepositoryDatabaseExceptionFactoryTests
    {
        /// <summary>
        /// Stands in for a provider's DbException. Each entry of Errors is an array read by
        /// position as code, message and a third string (a procedure name in these tests), so every
        /// entry needs at least three items.
        /// </summary>
        private sealed class ProviderException : DbException
        {
            public ProviderException(string code, bool inCheckin, params string[][] errors) : base("provider error")
            {
                Code = code;
                InCheckin = inCheckin;
                Errors = errors;
            }

            public string Code { get; private set; }
            public bool InCheckin { get; private set; }
            public string[][] Errors { get; private set; }
        }

        /// <summary>
        /// Concrete factory over ProviderException. Every override casts the exception to
        /// ProviderException, so passing any other DbException throws InvalidCastException.
        /// </summary>
        private sealed class Factory : RepositoryDatabaseExceptionFactory
        {
            protected override string UniqueContraintViolationExceptionCode { get { return "23505"; } }
            protected override string ForeignKeyViolationExceptionCode { get { return "23503"; } }
            protected override string ExtendedDatabaseErrorCode { get { return "P0001"; } }

            protected override bool IsCheckinOperation(DbException exception)
            {
                return ((ProviderException)exception).InCheckin;
            }

            protected override string GetExceptionCode(DbException e)
            {
                return ((ProviderException)e).Code;
            }

            /// <summary>
            /// Lazily yields one ErroInfo per error array, in the array's order; the tests show
            /// that order is kept as outer first, then inner.
            /// </summary>
            protected override IEnumerable<ErroInfo> GetErrors(DbException e)
            {
                foreach (var error in ((ProviderException)e).Errors)
                    yield return new ErroInfo(error[0], error[1], error[2], 12);
            }

            /// <summary>
            /// Public entry to the protected CreateException, passing the factory's own type as the
            /// first argument.
            /// </summary>
            public RepositoryDatabaseException Map(DbException e)
            {
                return CreateException(GetType(), e);
            }
        }

        [Fact]
        public void ErrorChainKeepsTheOrderAndReadsTheRepositoryErrorFromTheDatabaseMessage()
        {
            // A repository error in the message format of the extended error code. The User
            // element's value is what the mapped exception reports as Actor.
            var repositoryError = "<DBErr Proc=\"si_checkin\" Err=\"36\" Service=\"pg\" Server=\"db1\"><Proc Name=\"User\" Val=\"jdoe\"/><Prm ID=\"Table\" Val=\"Obj\"/></DBErr>";
            var exception = new Factory().Map(new ProviderException("P0001", false,
                new[] { "P0001", repositoryError, "si_checkin" },
                new[] { "XX000", "internal failure", "rf_check" }));

            // InCheckin is false here, so the error type and the check-in operation come from the
            // XML message, not from the provider code.
            Assert.Equal(RepositoryDatabaseExceptionType.CheckinErrorDeletedObjectHasStillReference, exception.ErrorType);
            Assert.Equal(RepositoryDatabaseOperationType.Checkin, exception.OperationType);
            Assert.Equal("jdoe", exception.Actor);
            Assert.StartsWith("The object cannot be checked in: other objects still reference an old revision of it.", exception.Message);

            // The second provider error becomes the inner exception. It has no repository XML, so
            // its type is Unknown and it has no actor, while its message keeps the procedure name
            // and the provider text.
            var inner = Assert.IsType<RepositoryDatabaseException>(exception.InnerException);
            Assert.Equal(RepositoryDatabaseExceptionType.Unknown, inner.ErrorType);
            Assert.Null(inner.Actor);
            Assert.Contains("rf_check", inner.Message);
            Assert.Contains("internal failure", inner.Message);
        }

        [Fact]
        public void ConstraintViolationsOfTheProviderBecomeRepositoryErrorTypes()
        {
            var factory = new Factory();
            var duplicate = factory.Map(new ProviderException("23505", false, new[] { "23505", "duplicate key", "si_insert" }));
            // The same foreign-key code maps differently depending on IsCheckinOperation: with the
            // flag set it is the check-in reference error, and without it the type is Unknown.
            var referencedAtCheckin = factory.Map(new ProviderException("23503", true, new[] { "23503", "still referenced", "si_checkin" }));
            var referencedElsewhere = factory.Map(new ProviderException("23503", false, new[] { "23503", "still referenced", "sd_delete" }));

            Assert.Equal(RepositoryDatabaseExceptionType.ObjectIdExisting, duplicate.ErrorType);
            Assert.Equal(RepositoryDatabaseExceptionType.CheckinErrorDeletedObjectHasStillReference, referencedAtCheckin.ErrorType);
            Assert.Equal(RepositoryDatabaseExceptionType.Unknown, referencedElsewhere.ErrorType);
        }
    }
}
