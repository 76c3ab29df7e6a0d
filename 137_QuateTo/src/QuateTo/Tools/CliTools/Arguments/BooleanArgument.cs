/*
 * Models on/off switches: the value text is matched case-insensitively against fixed yes and no
 * word lists, and a switch given with no value resolves to true. The fallback works through
 * Argument.RawArg, which stores the raw argument before validating and, on an invalid or empty
 * value, takes DefaultValue, which by then sees a raw argument and yields true.
 */
using System.Linq;
using QuateTo.Tools.CliTools.Help;

namespace QuateTo.Tools.CliTools.Arguments
{
  /// <summary>
  /// Abstract base class for arguments that can be really specified
  /// only in one form, such as /Help, /Version.
  /// </summary>
  public abstract class BooleanArgument : Argument
  {
    protected static readonly string[] YesValues = { "true", "yes", "1" };
    protected static readonly string[] NoValues = { "false", "no", "0" };

    /// <summary>
    /// Absent switch: Value computes "false"; present but empty: RawArg is already set when this is
    /// read, so the result is "true".
    /// </summary>
    protected override string DefaultValue
    {
      get
      {
        if (RawArg == null)
        {
          return NoValues[0];
        }
        return YesValues[0];
      }
    }

    public virtual bool IsTrue
    {
      get
      {
        string value = this.Value;
        string lower = value != null ? value.ToLower() : string.Empty;
        return YesValues.Contains(lower);
      }
    }

    public string TrueFalse
    {
      get
      {
        if (!IsTrue)
        {
          return bool.FalseString;
        }
        return bool.TrueString;
      }
    }

    protected override bool IsValueValid(string value)
    {
      string lower = value != null ? value.ToLower() : string.Empty;
      bool isYes = YesValues.Contains(lower);
      bool isNo = NoValues.Contains(lower);
      return isYes || isNo;
    }

    internal override bool ValidateValue(RawArgument ra)
    {
      bool isValid = base.ValidateValue(ra);
      // A boolean argument is always valid if there is no value,
      // therefore check:
      if (!isValid)
      {
        // A bare switch such as "-la" with no value passes here, so it is not rejected during
        // parsing.
        isValid = string.IsNullOrEmpty(ra.Value);
      }
      return isValid;
    }

    public override void WriteHelp(HelpBuilder hb)
    {
      base.WriteHelp(hb);
      using (hb.AppendPara())
      {
        hb.AppendLine(
          "Supported values: One of: {0}, {1} or no value (results to 'true')",
          HelpBuilder.GetStringList(YesValues, false),
          HelpBuilder.GetStringList(NoValues, false));
      }
    }

    /// <summary>
    /// Returns IsTrue boxed as a bool.
    /// </summary>
    public override object GetValue()
    {
      return IsTrue;
    }
  }
}
