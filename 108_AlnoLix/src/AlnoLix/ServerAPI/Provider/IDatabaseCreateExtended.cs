/*
 * Adds or drops extended properties on object types; dropping takes the property id.
 */
using System;

namespace AlnoLix.ServerAPI.Provider
{
  public interface IDatabaseCreateExtended
  {
    void CreateExtendedProperty(Guid objectTypeId, string columnName, string dataTypeName, string propertyName, string description);
    void DropExtendedProperty(Guid objectExtPropId);
  }
}
