using QuateTo.Tools.CliTools.Help;

namespace QuateTo.Tools.CliTools.Arguments
{
  /// <summary>
  /// Base for arguments whose text value must be an Int32; the help text tells users so.
  /// </summary>
  public abstract class IntegerArgument : Argument
  {
    /// <summary>
    /// Writes help for the argument.
    /// </summary>
    /// <param name="hb"></param>
    public override void WriteHelp(HelpBuilder hb)
    {
      base.WriteHelp(hb);
      using (hb.AppendPara())
      {
        hb.AppendLine("Expects integer value");
      }
    }

    /// <summary>
    /// Value as int.
    /// </summary>
    public int ValueInt
    {
      get
      {
        // Parsed again on every read, with no caching. A missing or non-integer Value, or one
        // outside the Int32 range, throws from int.Parse rather than yielding a default.
        return int.Parse(Value);
      }
    }

    /// <summary>
    /// Boxes the parsed int, so a bad value throws here as well.
    /// </summary>
    public override object GetValue()
    {
      return ValueInt;
    }
  }
}
