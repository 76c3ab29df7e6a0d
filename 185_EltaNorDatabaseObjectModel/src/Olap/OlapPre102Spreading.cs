/*
 * Turns writeback commands into MDX update queries run through the database's ExecuteUpdateQuery.
 * PrepareFinalCommand maps each distribution to an allocation mode stored on the nested command
 * object. Execute picks the query form from that mode: a WriteValue query for a single leaf cell,
 * or a SplashValue query that carries the mode number. For additive base-value spreading it sends
 * one query per leaf cell instead. DetermineFinalValue stores the leaf lists on the command, and
 * Execute expands them through AddToLeaf, which builds a relative update for each leaf
 * combination.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EltaNor.Common;
using QuateTo.Tools;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Writeback;
using System.Collections;

namespace EltaNor.DatabaseObjectModel.Olap
{
  /// <summary>
  /// Writeback spreading for Alea native / PALO
  /// </summary>
  internal class OlapPre102Spreading : DorverenSpreading
  {
    /// <summary>
    /// Internal marker modes, both negative so they never clash with the SplashValue modes 0 to 4;
    /// Execute handles them itself and never sends them to the server.
    /// </summary>
    private const Int32 BASEVALUESALTERATION = -1;
    private const Int32 LEAFWRITEBACK = -2;

    public OlapPre102Spreading(OlapDatabase _database)
      : base(_database)
    {
    }

    /// <summary>
    /// Additive (JustIn) commands with EqualLike or BaseValues spreading are accepted here; every
    /// other case falls back to the base class rule.
    /// </summary>
    protected override Boolean IsSupported(WritebackCommand command)
    {
      if (command.Type == WritebackType.JustIn)
      {
        if (command.Distribution == WritebackDistribution.EqualLike ||
         command.Distribution == WritebackDistribution.BaseValues)
          return true;
      }
      return base.IsSupported(command);
    }

    protected override Spreading.DatasourceSpecificWritebackCommand GetDatasourceSpecificCommand(
      String cubeName, IList<string> destinationTuple, WritebackCommand originalCommand)
    {
      return new OlapPre102WritebackCommand(cubeName, destinationTuple, originalCommand);
    }

    protected override Boolean DetermineFinalValue(Spreading.DatasourceSpecificWritebackCommand command)
    {
      // Additive base-value spreading adds the value to every leaf, so the total change is value
      // times leaf count: 5 added across 12 leaves gives NewTupleValue 60, while CommandValue
      // keeps the per-leaf 5.
      if (command.OriginalCommand.Distribution == WritebackDistribution.BaseValues &&
        command.OriginalCommand.Type == WritebackType.JustIn)
      {
        OlapPre102WritebackCommand cmd = (OlapPre102WritebackCommand)command;
        Int32 count;
        //Try to find all leaves of base dimensions
        List<List<string>> lists;
        // If the leaves cannot be resolved, the command is aborted.
        if (!GetLeaves(command.CubeName, command.DestinationTuple, out count, out lists))
          return false;
        cmd.Leaves = lists;
        command.NewTupleValue = command.OriginalCommand.Value * count;
        command.CommandValue = command.OriginalCommand.Value;
        return true;
      }

      // Index updates on consolidated cells send zero.
      if (command.OriginalCommand.Distribution == WritebackDistribution.UpdateIndex &&
        !command.TargetIsLeafCell)
      {
        command.NewTupleValue = 0;
        command.CommandValue = 0;
        return true;
      }

      // Text is sent as a quoted literal with embedded quotes doubled, so He said "hi" becomes "He
      // said ""hi""".
      if (command.OriginalCommand.ValueType == WritebackValueType.Text)
      {
        command.NewTupleValue = 0;
        command.CommandValue = "\"" + command.OriginalCommand.StringValue.Replace("\"", "\"\"") + "\"";
        return true;
      }

      return base.DetermineFinalValue(command);
    }

    protected override Boolean PrepareFinalCommand(Spreading.DatasourceSpecificWritebackCommand command)
    {
      OlapPre102WritebackCommand cmd = (OlapPre102WritebackCommand)command;

      switch (command.OriginalCommand.Distribution)
      {
        // Leaf or text targets are written directly. For a consolidated cell the current value
        // decides the mode: 0 when it reads as exactly zero, otherwise 1, which includes a failed
        // read.
        case WritebackDistribution.NoSpread:
          if (cmd.TargetIsLeafCell ||
            command.OriginalCommand.ValueType == WritebackValueType.Text)
          {
            cmd.AllocationMode = LEAFWRITEBACK;
          }
          else
          {
            Double value;
            if (ReadValue(cmd.CubeName, cmd.DestinationTuple, out value) && value == 0.0)
              cmd.AllocationMode = 0;
            else
              cmd.AllocationMode = 1;
          }
          return true;
        case WritebackDistribution.JustIncrease:
          {
            Double? value;
            // An empty destination sets NothingToDo; a failed read leaves AllocationMode unchanged
            // and still returns true.
            if (ReadValue(cmd.CubeName, cmd.DestinationTuple, out value))
            {
              //When destination value is empty then DoNotWriteback
              if (!value.HasValue)
                cmd.NothingToDo = true;
              else if (cmd.TargetIsLeafCell)
              {
                // Leaf targets use mode 4 when the server option OlapServerDoNotDeleteOnZero is
                // set, otherwise mode 0.
                cmd.AllocationMode = this.database.OlapServerDoNotDeleteOnZero ? 4 : 0;
              }
              else
              {
                if (value.Value == 0.0 && value.HasValue)
                  cmd.AllocationMode = 0;
                else
                  cmd.AllocationMode = 1;
              }
            }
            return true;
          }
        case WritebackDistribution.Proportional:
          {
            cmd.AllocationMode = 1;
            return true;
          }
        case WritebackDistribution.EqualLike:
          {
            cmd.AllocationMode = 0;
            return true;
          }
        // Absolute base values use mode 4; additive ones get the marker that makes Execute alter
        // each leaf separately.
        case WritebackDistribution.BaseValues:
          if (command.OriginalCommand.Type == WritebackType.Absolute)
          {
            cmd.AllocationMode = 4;
          }
          else
          {
            cmd.AllocationMode = BASEVALUESALTERATION;
          }
          return true;
        // Weighted is refused, so the command is not prepared.
        case WritebackDistribution.Weighted:
          return false;
        // Delta always uses mode 2. Autoadjust and Template use 3 when IsStructureSimilar holds
        // and 2 otherwise, and all three also need a source tuple.
        case WritebackDistribution.Delta:
        case WritebackDistribution.Autoadjust:
        case WritebackDistribution.Template:
          if (command.OriginalCommand.Distribution == WritebackDistribution.Delta)
          {
            cmd.AllocationMode = 2;
          }
          else if (IsStructureSimilar(command))
          {
            cmd.AllocationMode = 3;
          }
          else
          {
            cmd.AllocationMode = 2;
          }

          //Obtain source tuple
          if (command.OriginalCommand.WeightExpression != null)
          {
            // The weight expression is split on commas as it stands, so "[A].[x],[B].[y]" gives
            // two members, untrimmed.
            cmd.SourceTuple = ParseWeightExpression(command.OriginalCommand.WeightExpression);
          }
          else
          {
            cmd.SourceTuple = GetFullSourceTuple(command);
          }

          return true;
        // Leaf index updates are written directly; consolidated ones are spread with mode 0.
        case WritebackDistribution.UpdateIndex:
          if (cmd.TargetIsLeafCell)
          {
            cmd.AllocationMode = LEAFWRITEBACK;
          }
          else
          {
            cmd.AllocationMode = 0;
          }
          return true;
      }
      // Any distribution not handled above is not prepared.
      return false;
    }

    private IList<string> ParseWeightExpression(String weightExpression)
    {
      return new List<String>(weightExpression.Split(','));
    }

    protected override object GetNullValueRepresentation()
    {
      // Null is represented as the text null, where the single-cell connector uses 0.
      return "null";
    }

    protected override Boolean Execute(Spreading.DatasourceSpecificWritebackCommand command)
    {
      OlapPre102WritebackCommand cmd = (OlapPre102WritebackCommand)command;

      // Set only when a JustIncrease target is empty: success is reported without sending a query.
      if (cmd.NothingToDo)
        return true;

      // Returns false if any leaf update failed, but every leaf is still attempted.
      if (cmd.AllocationMode == BASEVALUESALTERATION)
      {
        Boolean bOk = true;
        AddToLeaf(0, new List<string>(), cmd.Leaves, command, ref bOk);
        return bOk;
      }
      else if (cmd.AllocationMode == LEAFWRITEBACK)
      {
        //Simple leaf update
        StringBuilder mdx = new StringBuilder();
        // Produces SELECT FROM cube WHERE WriteValue(tuple, value), with the value formatted in
        // the invariant culture.
        mdx.Append("SELECT FROM ");
        mdx.Append(command.CubeName);
        mdx.Append(" WHERE WriteValue(");
        mdx.Append(GetTupleMdx(command.DestinationTuple));
        mdx.Append(", ");
        mdx.Append(Convert.ToString(cmd.CommandValue, System.Globalization.CultureInfo.InvariantCulture));
        mdx.Append(")");

        return this.database.ExecuteUpdateQuery(mdx.ToString());
      }
      else
      {
        // Form is SplashValue(mode, destination[, source], value[, rounding, precision, 1=1]). For
        // example, mode 1, value 100, no source, Rounding false and Precision 2 give
        // SplashValue(1, <destination>, 100, 0=1, 2, 1=1); mode 4 stops after the value.
        StringBuilder mdx = new StringBuilder();
        mdx.Append("SELECT FROM ");
        mdx.Append(command.CubeName);
        mdx.Append(" WHERE SplashValue(");
        mdx.Append(cmd.AllocationMode);
        mdx.Append(", ");
        mdx.Append(GetTupleMdx(command.DestinationTuple));
        if (cmd.SourceTuple != null)
        {
          mdx.Append(", ");
          mdx.Append(GetTupleMdx(cmd.SourceTuple));
        }
        mdx.Append(", ");
        mdx.Append(Convert.ToString(cmd.CommandValue, System.Globalization.CultureInfo.InvariantCulture));
        if (cmd.AllocationMode != 4)
        {
          mdx.Append(", ");
          mdx.Append(cmd.Rounding ? "1=1" : "0=1");
          mdx.Append(", ");
          mdx.Append(cmd.Precision);
          mdx.Append(", 1=1"); //Do not smash consolidated cells
        }
        mdx.Append(")");

        return this.database.ExecuteUpdateQuery(mdx.ToString());
      }
    }

    /// <summary>
    /// Walks the Cartesian product of the leaf lists depth first, using members as a stack: each
    /// level appends one member, recurses, then removes it. With lists [a,b] and [x,y,z] it
    /// executes six commands, (a,x) through (b,z), and with no lists it runs one command on an
    /// empty tuple. A failed Execute adds an error message and clears bOk, while an exception only
    /// clears bOk; neither stops the walk.
    /// </summary>
    private void AddToLeaf(Int32 indexLeafToAdd, List<string> members, List<List<string>> lists,
      Spreading.DatasourceSpecificWritebackCommand mainCommand, ref Boolean bOk)
    {
      if (indexLeafToAdd < lists.Count)
      {
        foreach (string s in lists[indexLeafToAdd])
        {
          members.Add(s);
          AddToLeaf(checked(indexLeafToAdd + 1), members, lists, mainCommand, ref bOk);
          members.RemoveAt(checked(members.Count - 1));
        }
      }
      else
      {
        ArrayList tuple = new ArrayList();
        foreach (string s in members)
        {
          tuple.Add(s);
        }

        try
        {
          Spreading.DatasourceSpecificWritebackCommand cmd = CreateAlteredLeafValueCommand(tuple, mainCommand);
          if (!Execute(cmd))
          {
            this.database.Root.MessageStack.Add(MessageLevel.Error, "Error while executing writeback request.");
            bOk = false;
          }
        }
        catch (Exception)
        {
          bOk = false;
        }
      }      
    }

    /// <summary>
    /// Builds the new leaf value as an expression over the leaf's current value. RelativePercent
    /// gives ((1+(v/100))*tuple), so v = 10 raises the leaf by 10 percent; any other value type
    /// gives (v+tuple).
    /// </summary>
    private String CreateAlteredValueString(ArrayList tuple, Spreading.DatasourceSpecificWritebackCommand mainCommand)
    {
      StringBuilder commandBuilder = new StringBuilder(4096);
      if (mainCommand.OriginalCommand.ValueType == WritebackValueType.RelativePercent)
      {
        // calculate base_value * (1 + value / 100.00)
        commandBuilder.Append("((1+(");
        commandBuilder.Append(Convert.ToString(mainCommand.CommandValue, System.Globalization.CultureInfo.InvariantCulture));
        commandBuilder.Append("/100))*");
        commandBuilder.Append(GetTupleMdx(tuple));
        commandBuilder.Append(")");
      }
      else
      {
        commandBuilder.Append("(");
        commandBuilder.Append(Convert.ToString(mainCommand.CommandValue, System.Globalization.CultureInfo.InvariantCulture));
        commandBuilder.Append("+");
        commandBuilder.Append(GetTupleMdx(tuple));
        commandBuilder.Append(")");
      }
      return commandBuilder.ToString();
    }

    /// <summary>
    /// Wraps one leaf as an Absolute EqualLike command, so PrepareFinalCommand sets mode 0 and
    /// Execute sends SplashValue with the value expression in place of a number; the original value
    /// and value type are copied over.
    /// </summary>
    private Spreading.DatasourceSpecificWritebackCommand CreateAlteredLeafValueCommand(
      ArrayList leafTuple, Spreading.DatasourceSpecificWritebackCommand mainCommand)
    {
      IList<String> tuple = new List<String>();
      foreach (String s in leafTuple)
      {
        tuple.Add(s);
      }

      //Build command that updates leaf value
      WritebackCommand wc = new WritebackCommand();
      wc.Type = WritebackType.Absolute;
      wc.Distribution = WritebackDistribution.EqualLike;
      wc.Value = mainCommand.OriginalCommand.Value;
      wc.ValueType = mainCommand.OriginalCommand.ValueType;

      Spreading.DatasourceSpecificWritebackCommand dsCmd =
        GetDatasourceSpecificCommand(mainCommand.CubeName, tuple, wc);
      // CommandValue carries the expression text, which Execute writes unchanged into the query.
      dsCmd.CommandValue = this.CreateAlteredValueString(leafTuple, mainCommand);

      // The return value is ignored, since the EqualLike case always returns true.
      PrepareFinalCommand(dsCmd);

      return dsCmd;
    }

    /// <summary>
    /// Per-command state shared between PrepareFinalCommand and Execute: the allocation mode, the
    /// leaf lists for base-value alteration and the skip flag.
    /// </summary>
    private class OlapPre102WritebackCommand : DorverenWritebackCommand
    {
      private Int32 allocationMode;
      private List<List<String>> leaves;
      private Boolean nothingToDo;

      public OlapPre102WritebackCommand(string cubeName, IList<string> destinationTuple, WritebackCommand originalCommand)
        : base(cubeName, destinationTuple, originalCommand)
      {
        nothingToDo = false;
      }

      public Int32 AllocationMode
      {
        get { return allocationMode; }
        set { allocationMode = value; }
      }

      public List<List<String>> Leaves
      {
        get { return leaves; }
        set { leaves = value; }
      }

      public Boolean NothingToDo
      {
        get { return nothingToDo; }
        set { nothingToDo = value; }
      }
    }
  }
}
