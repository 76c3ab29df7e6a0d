/*
 * Translates an operation name into a RepositoryDatabaseOperationType by looking up the name's
 * second character in a fixed table. The table is built once in the static constructor and only
 * read afterwards, so GetOperationType needs no setup call. Characters not in the table give
 * Unknown rather than an error.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Repository operation translater.
    /// </summary>
    public class RepositoryOperationTranslater
    {
        /// <summary>
        /// Keys are case-sensitive single characters, and several keys share one type; for example,
        /// 'i' and 'j' both give Checkin.
        /// </summary>
        private static Dictionary<char, RepositoryDatabaseOperationType> _operationTypes;

        static RepositoryOperationTranslater()
        {
            _operationTypes = new Dictionary<char, RepositoryDatabaseOperationType>();

            // Add throws on a repeated key, so each character may appear only once in this list.
            _operationTypes.Add('a', RepositoryDatabaseOperationType.Insert);
            _operationTypes.Add('c', RepositoryDatabaseOperationType.Update);
            _operationTypes.Add('d', RepositoryDatabaseOperationType.DeleteUndelete);
            _operationTypes.Add('g', RepositoryDatabaseOperationType.DeleteUndelete);
            _operationTypes.Add('h', RepositoryDatabaseOperationType.SelectHistory);
            _operationTypes.Add('s', RepositoryDatabaseOperationType.SelectHistoryStat);
            _operationTypes.Add('i', RepositoryDatabaseOperationType.Checkin);
            _operationTypes.Add('j', RepositoryDatabaseOperationType.Checkin);
            _operationTypes.Add('o', RepositoryDatabaseOperationType.Checkout);
            _operationTypes.Add('p', RepositoryDatabaseOperationType.Checkout);
            _operationTypes.Add('t', RepositoryDatabaseOperationType.UndoCheckout);
            _operationTypes.Add('u', RepositoryDatabaseOperationType.UndoCheckout);
            _operationTypes.Add('r', RepositoryDatabaseOperationType.SelectRefresh);
            _operationTypes.Add('v', RepositoryDatabaseOperationType.SelectVisible);
            _operationTypes.Add('w', RepositoryDatabaseOperationType.Select);
            _operationTypes.Add('e', RepositoryDatabaseOperationType.SelectEx);
            _operationTypes.Add('x', RepositoryDatabaseOperationType.UpdateEx);
            _operationTypes.Add('y', RepositoryDatabaseOperationType.SelectHistoryEx);
        }

        public static RepositoryDatabaseOperationType GetOperationType(string operationName)
        {
            if (string.IsNullOrEmpty(operationName))
            {
                throw new ArgumentException("Operation name is null");
            }

            // Only index 1 is read, so a name needs at least two characters; for example, "xa"
            // yields 'a', which maps to Insert, and a one-character name throws
            // IndexOutOfRangeException.
            char c = operationName[1];
            
            RepositoryDatabaseOperationType opType;
            if (!_operationTypes.TryGetValue(c, out opType))
            {
                // Any character missing from the table, including upper-case letters such as 'A',
                // falls back to Unknown.
                opType = RepositoryDatabaseOperationType.Unknown;
            }
            return opType;
        }


    }
}
