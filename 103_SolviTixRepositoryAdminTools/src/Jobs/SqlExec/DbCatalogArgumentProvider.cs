/*
 * Wraps another argument provider and answers requests for DbInitCatalogArg with a new argument
 * built from the raw text of the wrapped DbCatalogArg, so readers of the init catalog receive the
 * catalog value. Every other lookup, presence check and enumeration is delegated unchanged. As a
 * result, IsPresent and enumeration reflect only the wrapped arguments, without the substitution.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;

namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
  internal class DbCatalogArgumentProvider : IArgumentProvider
  {
    private readonly IArgumentProvider _arguments;

    internal DbCatalogArgumentProvider(IArgumentProvider arguments)
    {
      this._arguments = arguments;
    }

    public Argument GetArgument(ArgId id)
    {
      Argument arg;

      if (id == DbInitCatalogArg.ID)
      {
        // The substitute is rebuilt on each call from the catalog argument's raw input.
        arg = new DbInitCatalogArg(this._arguments.GetArgument(DbCatalogArg.ID).RawArg);
      }
      else
      {
        arg = this._arguments.GetArgument(id);
      }

      return arg;
    }

    public T GetArgument<T>() where T: Argument
    {
      ArgId id = ArgId.FromArgument(typeof (T));
      Argument arg = this.GetArgument(id);

      return (T) arg;
    }

    public string GetValue(ArgId id)
    {
      string value = this.GetArgument(id).Value;

      return value;
    }

    public string GetValue(ArgId id, string defaultValue)
    {
      // Presence is checked on the wrapped provider. For DbInitCatalogArg this returns the default
      // unless the wrapped provider itself reports that argument as present.
      string value = this.IsPresent(id) ? this.GetValue(id) : defaultValue;

      return value;
    }

    public T GetValue<T>(ArgId id, T defaultValue)
    {
      T value = defaultValue;
      Argument arg = this.GetArgument(id);

      // The default is used only when no argument is returned. Otherwise the parsed value is cast
      // to T, and the cast throws if the types do not match.
      if (arg != null)
      {
        value = (T)arg.GetValue();
      }

      return value;
    }

    public bool IsPresent(ArgId id)
    {
    	return this._arguments.IsPresent(id);
    }

    public bool TryGetArgument<T>(out T arg) where T : Argument
    {
      arg = this.GetArgument<T>();

      return arg != null;
    }

    public bool TryGetArgument(ArgId id, out Argument arg)
    {
      arg = this.GetArgument(id);

      return arg != null;
    }
    
    public IEnumerator<Argument> GetEnumerator()
    {
      return this._arguments.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }
}
