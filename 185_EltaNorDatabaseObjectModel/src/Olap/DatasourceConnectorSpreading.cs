/*
 * Writes a numeric value to exactly one cell through the database's WriteSingleCell call. It
 * accepts only non-text commands with the NoSpread distribution and wraps each in a command object
 * that adds no state of its own. Execute then writes the command's NewTupleValue as a number, and
 * a null value is represented as 0.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.Writeback;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.DatabaseObjectModel.Olap
{
  internal class DatasourceConnectorSpreading : Spreading
  {
    public DatasourceConnectorSpreading(OlapDatabase _database)
      : base(_database)
    {
    }

    /// <summary>
    /// Text values are rejected first, so a text NoSpread command is still unsupported.
    /// </summary>
    protected override Boolean IsSupported(WritebackCommand command)
    {
      if (command.ValueType == WritebackValueType.Text)
        return false;

      if (command.Distribution == WritebackDistribution.NoSpread)
        return true;
      return false;
    }

    protected override DatasourceSpecificWritebackCommand GetDatasourceSpecificCommand(
      String cubeName, IList<string> destinationTuple, WritebackCommand originalCommand)
    {
      return new DatasourceConnectorWritebackCommand(cubeName, destinationTuple, originalCommand);
    }

    protected override Boolean PrepareFinalCommand(DatasourceSpecificWritebackCommand command)
    {
      WritebackDistribution dist = command.OriginalCommand.Distribution;
      if (dist == WritebackDistribution.NoSpread)
      {
        return true;
      }

      return false;
    }

    protected override object GetNullValueRepresentation()
    {
      return 0;
    }

    /// <summary>
    /// Writes NewTupleValue, not CommandValue, and returns WriteSingleCell's result as the success
    /// flag.
    /// </summary>
    protected override Boolean Execute(DatasourceSpecificWritebackCommand command)
    {
      return this.database.WriteSingleCell(command.CubeName,
       command.DestinationTuple, DBValue.FromNumber(command.NewTupleValue));
    }

    private class DatasourceConnectorWritebackCommand : DatasourceSpecificWritebackCommand
    {
      public DatasourceConnectorWritebackCommand(string cubeName, IList<string> destinationTuple, WritebackCommand originalCommand)
        : base(cubeName, destinationTuple, originalCommand)
      {
      }
    }
  }
}
