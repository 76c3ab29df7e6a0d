/*
 * Enumerable collection of command parameters, filled either from a ready DbParameter or from a
 * name and a value.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ZalneZa.Common.Database
{
  public interface ICommandParameters: IEnumerable<DbParameter>
  {
    DbParameter Add(DbParameter parameter);
    DbParameter AddWithValue(string name, object value);
  }
}
