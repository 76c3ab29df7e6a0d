using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalneZa.Common.Database.Oracle;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Script
{
    /// <summary>
    /// Class providing set of methods helpful when dealing with Oracle scripts
    /// </summary>
    public static class OracleScriptHelper
    {
        /// <summary>
        /// Tokens recognized when removing comments
        /// </summary>
        private enum Tokens
        {
            NewLine,
            SimpleComment,
            CommentStart,
            CommentEnd,
            Quote2,
            Quote1
        }

        /// <summary>
        /// Returns a query used to create a tablespace
        /// </summary>
        public static string GetCreateTablespaceQuery(string tablespace, int initialSize, string maxSizeDefinition)
        {
            // The tablespace name is also used as the data file name, for example SALES gives
            // 'SALES.dbf'. maxSizeDefinition is inserted unchecked, as is initialSize.
            return string.Format("CREATE TABLESPACE {0} DATAFILE '{0}.dbf' SIZE {1} M REUSE AUTOEXTEND ON NEXT 100 M MAXSIZE {2}",
                                 CheckIdentifier(tablespace), initialSize, maxSizeDefinition);
        }

        /// <summary>
        /// Returns a query used to create a user
        /// </summary>
        public static string GetCreateUserQuery(string username, string password)
        {
            // The password is placed inside double quotes, so a double quote in it would end the
            // quoted identifier early.
            if (password != null && password.IndexOf('"') >= 0)
            {
                throw new ArgumentException("A quoted Oracle password cannot contain double quotation marks.", "password");
            }

            return string.Format("CREATE USER {0} IDENTIFIED BY \"{1}\"", CheckIdentifier(username), password);
        }

        /// <summary>
        /// Returns a query used to set user's default permissions
        /// </summary>
        public static string GetSetUserDefaultPermissionsQuery(string username)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("username", username);

            var result = new StringBuilder();
            // Each GRANT is followed by a "/" line, so PrepareScript can later split the output
            // into single statements.
            foreach (var permission in OraclePermissions.Get())
            {
                result.AppendFormatLine("GRANT {0} to {1}", permission, CheckIdentifier(username));
                result.AppendFormatLine("/");
            }

            return result.ToString();
        }

        /// <summary>
        /// Returns a query used to set user's default tablspace
        /// </summary>
        public static string GetSetDefaultTablespaceQuery(string username, string tablespace)
        {
            return string.Format("ALTER USER {0} DEFAULT TABLESPACE {1} TEMPORARY TABLESPACE TEMP QUOTA UNLIMITED ON {1}",
                                 CheckIdentifier(username), CheckIdentifier(tablespace));
        }

        /// <summary>
        /// Returns a query used to drop a user
        /// </summary>
        public static string GetDropUserQuery(string user)
        {
            return string.Format("DROP USER {0} CASCADE", CheckIdentifier(user));
        }

        /// <summary>
        /// Returns queries used to drop tablespace
        /// </summary>
        public static IEnumerable<string> GetDropTablespaceQuery(string tablespace)
        {
            // The tablespace is taken offline first, then dropped together with its contents and
            // data files.
            return new List<string>
            {
                string.Format("alter tablespace {0} offline", CheckIdentifier(tablespace)),
                string.Format("DROP TABLESPACE {0} INCLUDING CONTENTS AND DATAFILES CASCADE CONSTRAINTS", CheckIdentifier(tablespace))
            };
        }

        /// <summary>
        /// Ensures a value is a valid unquoted Oracle identifier
        /// </summary>
        private static string CheckIdentifier(string value)
        {
            // Null passes unchanged. Otherwise the value must start with a letter and contain only
            // letters, digits, _, $ or #, so it can go into SQL unquoted.
            if (value != null && (value.Length == 0 || !char.IsLetter(value[0]) ||
                value.Any(c => !char.IsLetterOrDigit(c) && c != '_' && c != '$' && c != '#')))
            {
                throw new ArgumentException(string.Format("'{0}' is not a valid Oracle identifier.", value));
            }

            return value;
        }

        /// <summary>
        /// Prepares sql script to be executed as a set of independend sql instructions
        /// </summary>
        public static IEnumerable<string> PrepareScript(string sql)
        {
            char splitTag = '\0';
            var splitTagText = "\n--~~~\n";

            sql = sql.Replace("\r\n", "\n");
            // A "/" alone on a line ends a statement. It is turned into a marker line and then
            // into '\0', which is the split character.
            sql = sql.Replace("\n/\n", splitTagText);

            sql = sql.Replace(splitTagText, "\n" + splitTag + "\n");
            // Comments are removed after the markers are placed; "--~~~" would otherwise itself be
            // removed as a comment.
            sql = RemoveComments(sql);
            sql = sql.Replace("\t", "  ");

            // Only the marker splits; a '~' elsewhere in the text stays in its statement.
            var statements = sql.Split(splitTag);

            // trim them and remove the trailing semicolon where it is not needed for execution
            var result = statements.Select(s =>
            {
                // PL/SQL specific (create programs query ends with end; not /)
                var x = s.TrimEnd();

                // PL/SQL blocks and packages keep their trailing ';' because the statement ends
                // with "end;"; plain SQL must not end with ';'.
                if (x.ToLowerInvariant().IndexOf("\nbegin", StringComparison.Ordinal) == -1 && x.ToLowerInvariant().IndexOf("create or replace package", StringComparison.Ordinal) == -1)
                {
                    // not PL/SQL block nor package, strip the trailing semicolon
                    x = x.TrimEnd(';');
                }

                x = x.TrimStart();
                return x;
            }).ToArray();

            // Empty pieces, such as the piece after a final "/", are dropped.
            return result.Where(s => !s.IsNullOrEmptyAfterTrim());
        }

        /// <summary>
        /// Removes comments from sql
        /// </summary>
        public static string RemoveComments(string query)
        {
            // List order sets match priority; the first token that matches at a position wins.
            var tokens = new List<Tuple<Tokens, string>>
            {
                new Tuple<Tokens, string>(Tokens.NewLine, "\n"),
                new Tuple<Tokens, string>(Tokens.Quote1, "\""),
                new Tuple<Tokens, string>(Tokens.Quote2, "'"),
                new Tuple<Tokens, string>(Tokens.CommentStart, "/*"),
                new Tuple<Tokens, string>(Tokens.CommentEnd, "*/"),
                new Tuple<Tokens, string>(Tokens.SimpleComment, "--"),
            };

            var result = new StringBuilder();

            Func<int, Tuple<Tokens, string>> getToken = tmpIndex =>
            {
                foreach (var token in tokens)
                {
                    // The strict < means a token that ends exactly at the end of the text is not
                    // recognized; for example a final "--" is copied as plain text.
                    if (tmpIndex + token.Item2.Length < query.Length)
                    {
                        if (query.IndexOf(token.Item2, tmpIndex, token.Item2.Length, StringComparison.Ordinal) == tmpIndex)
                        {
                            return token;
                        }
                    }
                }

                return null;
            };

            var index = 0;
            Tokens? quotationCharacterBeingProcessed = null;
            bool isCommentActive = false;

            while (index < query.Length)
            {
                var nextToken = getToken(index);
                if (nextToken == null)
                {
                    if (!isCommentActive)
                    {
                        result.Append(query[index]);
                    }
                    index++;
                    continue;
                }

                var commentJustClosed = false;
                // Inside quotes or a comment, only the matching closing token changes state; every
                // other token is handled as text.
                if (quotationCharacterBeingProcessed != null)
                {
                    // we are in quotation mode
                    if (quotationCharacterBeingProcessed == Tokens.Quote2 && nextToken.Item1 == Tokens.Quote2)
                    {
                        // closing the quotation
                        quotationCharacterBeingProcessed = null;
                    }
                    else if (quotationCharacterBeingProcessed == Tokens.Quote1 && nextToken.Item1 == Tokens.Quote1)
                    {
                        // closing the quotation
                        quotationCharacterBeingProcessed = null;
                    }
                    else if (quotationCharacterBeingProcessed == Tokens.CommentStart && nextToken.Item1 == Tokens.CommentEnd)
                    {
                        // closing the comment
                        isCommentActive = false;
                        commentJustClosed = true;
                        quotationCharacterBeingProcessed = null;
                    }
                    else if (quotationCharacterBeingProcessed == Tokens.SimpleComment && nextToken.Item1 == Tokens.NewLine)
                    {
                        // closing the comment
                        isCommentActive = false;
                        // The newline that ends a "--" comment is kept, so the next line stays separate.
                        commentJustClosed = false;
                        quotationCharacterBeingProcessed = null;
                    }
                }
                else
                {
                    if (nextToken.Item1 == Tokens.Quote2 || nextToken.Item1 == Tokens.Quote1)
                    {
                        // starting the quotation
                        isCommentActive = false;
                        // Comment markers inside a quoted string are kept, because quotation mode
                        // ignores them.
                        quotationCharacterBeingProcessed = nextToken.Item1;
                    }
                    else if (nextToken.Item1 == Tokens.CommentStart || nextToken.Item1 == Tokens.SimpleComment)
                    {
                        // starting the comment
                        isCommentActive = true;
                        quotationCharacterBeingProcessed = nextToken.Item1;
                    }
                }

                if (!isCommentActive && !commentJustClosed)
                {
                    // While a comment is active, its tokens are dropped; elsewhere the token text
                    // is copied unchanged.
                    result.Append(query.Substring(index, nextToken.Item2.Length));
                }

                index += nextToken.Item2.Length;
            }

            return result.ToString();
        }
    }
}
