/*
 * Turns a provider DbException into a chain of RepositoryDatabaseException objects. Subclasses
 * supply the provider-specific parts: the error codes for unique-key and foreign-key violations,
 * the code that marks custom errors, how to list the individual errors and how to recognize a
 * check-in. CreateException goes through the errors in reverse, parses messages carrying a <DBErr
 * ...> XML payload with the nested DatabaseErrorXml class and formats a generic message for the
 * rest. Each exception after the first is built with the one before it, and the last one built is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Connector
{
    public abstract class RepositoryDatabaseExceptionFactory
    {
        protected abstract string UniqueContraintViolationExceptionCode { get; }
        protected abstract string ForeignKeyViolationExceptionCode { get; }

        protected abstract string ExtendedDatabaseErrorCode { get; }
        protected abstract bool IsCheckinOperation(DbException exception);

        /// <summary>
        /// Returns null when GetErrors yields no errors.
        /// </summary>
        protected ZalneZa.Repository.Common.Exceptions.RepositoryDatabaseException CreateException(Type type, DbException exception)
        {
            RepositoryDatabaseException exceptionToReport = null;
            var exceptionCode = GetExceptionCode(exception);
            // Reversed so that, for errors A, B, C, the exception for C is built first, B is built
            // with C, A is built with B, and A is returned.
            var errors = (from err in GetErrors(exception).Reverse()
                          select new
                          {
                              // An error counts as custom only when both its code matches
                              // ExtendedDatabaseErrorCode and its message starts with the <DBErr
                              // tag.
                              err,
                              isCustom = (err.ErrorCode == ExtendedDatabaseErrorCode && err.Message.StartsWith("<DBErr "))
                          } into c
                          select new
                          {
                              c,
                              xml = c.isCustom ? new DatabaseErrorXml(c.err.Message) : null
                          } into c
                          select new
                          {
                              isCustom = c.c.isCustom,
                              xml = c.xml,
                              data = c.c.err
                          }).ToList();

            foreach (var error in errors)
            {

                string user = null;
                // 0 means no type has been chosen yet and allows the fallback detection below.
                RepositoryDatabaseExceptionType exceptionType = 0;
                RepositoryDatabaseOperationType operation = RepositoryDatabaseOperationType.Unknown;
                string message;
                if (error.isCustom)
                {
                    var xml = error.xml;

                    // Tuple is a reference type, so prm is null when there is no User argument.
                    var prm = xml.ProcedureArguments.FirstOrDefault(p => p.Item1 == "User");
                    user = prm != null ? prm.Item2 : null;
                    // A payload without an Err attribute keeps -1, which is not 0, so the fallback
                    // detection is skipped for it.
                    exceptionType = (RepositoryDatabaseExceptionType)xml.ErrorCode;
                    message = xml.Error;
                    // Only custom errors get an operation; all other errors stay Unknown.
                    operation = RepositoryOperationTranslater.GetOperationType(xml.StoredProcedure);
                }
                else
                {
                    message = String.Format(Strings_Database_Errors.GenericError, error.data.Procedure, error.data.LineNumber, error.data.ErrorCode, error.data.Message);
                }
                if (exceptionType == 0)
                {
                    // Not a business exception, basic layer exception detection.
                    if (exceptionCode == UniqueContraintViolationExceptionCode)
                    {
                        // Check unique constrain violation.
                        exceptionType = RepositoryDatabaseExceptionType.ObjectIdExisting;
                    }
                    else if (exceptionCode == ForeignKeyViolationExceptionCode)
                    {
                        // Check foreign key violation
                        var customErrors = (from i in errors where i.isCustom select (RepositoryDatabaseExceptionType)i.xml.ErrorCode).ToList();
                        // Searches all parsed errors of the exception for this business code.
                        if (customErrors.Contains(RepositoryDatabaseExceptionType.CheckinErrorDeletedObjectHasStillReference))  // Info element config is deleted by the database.
                        {
                            exceptionType = RepositoryDatabaseExceptionType.CheckinErrorDeletedObjectHasStillReference;
                        }
                        else if (IsCheckinOperation(exception))
                        {
                            exceptionType = RepositoryDatabaseExceptionType.CheckinErrorDeletedObjectHasStillReference;
                        }
                    }
                }
                // The first error creates the initial exception; each later one is created with
                // the previously built exception.
                exceptionToReport = exceptionToReport == null
                                   ? new RepositoryDatabaseException(type, message, exceptionType, operation, user)
                                   : new RepositoryDatabaseException(type, exceptionToReport, message, exceptionType, operation, user);
            }
            return exceptionToReport;
        }

        protected abstract string GetExceptionCode(DbException e);
        protected abstract IEnumerable<ErroInfo> GetErrors(DbException e);

        /// <summary>
        /// One provider error reduced to its code, message, procedure and line number.
        /// </summary>
        protected struct ErroInfo
        {
            public ErroInfo(string errorCode, string message, string procedure, int lineNumber)
                : this()
            {
                ErrorCode = errorCode;
                Message = message;
                Procedure = procedure;
                LineNumber = lineNumber;
            }

            public string ErrorCode { get; private set; }
            public string Message { get; private set; }
            public string Procedure { get; private set; }
            public int LineNumber { get; private set; }
        }

        /// <summary>
        /// Parses a &lt;DBErr Proc Err Service Server&gt; payload whose Prm children supply text
        /// placeholders and whose Proc children supply procedure arguments.
        /// </summary>
        private class DatabaseErrorXml
        {
            public DatabaseErrorXml(string xml)
            {
                // -1 stays when the XML cannot be read or has no Err attribute.
                ErrorCode = -1;
                _formatArguments = new List<Tuple<string, string>>();
                _procedureArguments = new List<Tuple<string, string>>();
                Load(xml);
            }
            private List<Tuple<string, string>> _formatArguments;
            private List<Tuple<string, string>> _procedureArguments;
            private string _error;

            public string Error
            {
                // The text is built on first access and then cached.
                get { return _error ?? (_error = BuildErrorText()); }
            }

            public int ErrorCode { get; private set; }

            /// <summary>
            /// Gets the name of the server where the database services are running.
            /// </summary>
            public string DatabaseService { get; private set; }

            /// <summary>
            /// Gets the name of the server where the database is located.
            /// </summary>
            public string DatabaseServer { get; private set; }

            /// <summary>
            /// Gets the name of the stored procedure that cause the exception.
            /// </summary>
            public string StoredProcedure { get; private set; }

            public IEnumerable<Tuple<string, string>> ProcedureArguments { get { return _procedureArguments; } }

            public override string ToString()
            {
                return Error;
            }

            private void Load(string xml)
            {
                // To avoid exceptional error handling inside exception factory..
                xml = xml.Replace("<unknown>", "unknown");

                try
                {
                    var loader = new ZalneZa.Common.Xml.XmlLoader(xml);

                    // A root other than DBErr leaves all defaults: ErrorCode -1 and no arguments.
                    if (loader.NodeName != "DBErr")
                        return;

                    loader.ReadAttribute<string>("Proc", value => StoredProcedure = value);
                    loader.ReadAttribute<int>("Err", value => ErrorCode = value);
                    loader.ReadAttribute<string>("Service", value => DatabaseService = value);
                    loader.ReadAttribute<string>("Server", value => DatabaseServer = value);

                    string name;
                    string val;
                    // Prm children are stored as ID/Val pairs for placeholders, Proc children as
                    // Name/Val pairs for the argument list, and all other children are ignored.
                    loader.ForEachChildElement(() =>
                    {
                        if (loader.NodeName == "Prm")
                        {
                            loader.ReadAttribute("ID", out name);
                            loader.ReadAttribute("Val", out val);
                            _formatArguments.Add(new Tuple<string, string>(name, val));
                        }
                        else if (loader.NodeName == "Proc")
                        {
                            loader.ReadAttribute("Name", out name);
                            loader.ReadAttribute("Val", out val);
                            _procedureArguments.Add(new Tuple<string, string>(name, val));
                        }
                    });
                }
                // On exception fall back to unknown error information.
                catch (System.Exception )
                {
                }
            }

            private string BuildErrorText()
            {
                // perform error text format.
                var sb = new StringBuilder();

                // find the valid error info procedure.
                var valid = Strings_Database_Errors.ResourceManager.GetString("DBError" + ErrorCode);

                // invalid error code.
                if (valid == null)
                {
                    // The resource key is "DBError" plus the code, for example "DBError42"; when
                    // no such key exists, the generic unrecognized text with code, server and
                    // service is returned instead.
                    return Strings_Database_Errors.UnrecognizedError.RFormat(ErrorCode, DatabaseServer, DatabaseService);
                }

                sb.Append(valid.RTranslate());

                // continue with format arguments..
                foreach (var arg in _formatArguments)
                {
                    // For example, Prm ID="Obj" Val="X" replaces every "%Obj%" in the text with
                    // "X".
                    sb.Replace("%" + arg.Item1 + "%", arg.Item2);
                }

                // add procedure arguments.
                if (_procedureArguments.Count > 0)
                {
                    sb.Append("(");
                    // Aggregate is safe here because the count is above zero; pairs (User, u1) and
                    // (Id, 7) give "(User = u1, Id = 7)", appended with no space before it.
                    sb.Append(_procedureArguments.Select(arg => string.Format("{0} = {1}", arg.Item1, arg.Item2)).Aggregate((f, p) => f + ", " + p));
                    sb.Append(")");
                }

                return sb.ToString();
            }
        }
    }
}
