/*
 * Collects string predicates with the ValueValidatorPredicate shape, string in and bool out, for
 * checking command-line argument values. The file-system checks run in two stages: IsFilename
 * checks the text as a path without touching the disk, then IsExist calls File.Exists or
 * Directory.Exists only for text that passed. Exceptions from path parsing or disk access become
 * false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;

namespace QuateTo.Tools.CliTools.Common
{
  // ReSharper disable once InconsistentNaming
  public static class ArgValueValidator
  {
    [Pure]
    public static bool AlwaysFail(string value)
    {
      return false;
    }

    [Pure]
    public static bool IsServerNameValid(string value)
    {
      // Code Contracts postcondition: a true result implies value was non-null.
      Contract.Ensures(Contract.Result<bool>() == true ? value != null : true);
      bool valid = !string.IsNullOrWhiteSpace(value) && value.IndexOf(' ') == -1;
      return valid;
    }

    [Pure]
    public static bool IsServerPortValid(string value)
    {
      bool valid = false;
      if (!string.IsNullOrEmpty(value))
      {
        int port;
        valid = int.TryParse(value, out port);
        if (valid)
        {
          // Accepts whole numbers from 1 through 65534; "80" passes, while "0", "-1" and "http"
          // fail.
          valid = port > 0 && port < 65535;
        }
      }
      return valid;
    }

    [Pure]
    public static bool IsUserNameValid(string value)
    {
      return !string.IsNullOrWhiteSpace(value);
    }

    [Pure]
    public static bool IsPasswordValid(string value)
    {
      return value != null;
    }

    [Pure]
    public static bool IsFileExist(string value)
    {
      return IsExist(value, IsFile);
    }

    /// <summary>
    /// Also true when the text is not a usable filename at all, since IsExist returns false before
    /// looking at the disk.
    /// </summary>
    [Pure]
    public static bool IsFileNotExist(string value)
    {
      return !IsExist(value, IsFile);
    }

    [Pure]
    public static bool IsDirExist(string value)
    {
      return IsExist(value, IsDirectory);
    }

    // ReSharper disable once ParameterHidesMember
    [Pure]
    private static bool IsExist(string value, Predicate<string> IsTypeOf)
    {
      bool valid = false;
      if (IsFilename(value))
      {
        valid = IsTypeOf(value);
      }
      return valid;
    }

    public static bool IsFilename(string value)
    {
      Contract.Ensures(Contract.Result<bool>() == true ? value != null : true);
      bool valid = !string.IsNullOrWhiteSpace(value);
      if (valid)
      {
        try
        {
          string dirname = Path.GetPathRoot(value);
          // For a bare root such as "C:\", Path.GetDirectoryName returns null, so the root itself
          // is used as the directory part; the file name part is then empty and the check passes.
          string result = string.Compare(dirname, value, true) == 0 ? dirname : Path.GetDirectoryName(value);
          string filename = Path.GetFileName(value);
          valid = result != null && filename != null &&
                  result.IndexOfAny(Path.GetInvalidPathChars()) == -1 &&
                  filename.IndexOfAny(Path.GetInvalidFileNameChars()) == -1;
        }
        catch
        {
          valid = false;
        }
      }
      return valid;
    }

    [Pure]
    private static bool IsDirectory(string value)
    {
      try
      {
        return Directory.Exists(value);
      }
      catch
      {
        return false;
      }
    }

    [Pure]
    private static bool IsFile(string value)
    {
      try
      {
        return File.Exists(value);
      }
      catch
      {
        return false;
      }
    }

    // ReSharper disable once ParameterHidesMember
    [Pure]
    public static bool IsCommaSeparatedList(string value, bool allowEmpty)
    {
      bool isMatch;
      if (string.IsNullOrEmpty(value))
      {
        isMatch = allowEmpty;
      }
      else
      {
        // Split returns at least one element, so any non-empty string is accepted here.
        string[] list = value.Split(new char[] { ',' });
        isMatch = list.Length > 0;
      }
      return isMatch;
    }

    // ReSharper disable once ParameterHidesMember
    // ReSharper disable once MemberCanBePrivate.Global
    [Pure]
    public static bool IsOneOf(string value, IEnumerable<string> values, bool ignoreCase = true)
    {
      bool isMatch = false;
      // Case is ignored by default; with ignoreCase false, "yes" does not match "Yes".
      if (values.Any(val => string.Compare(val, value, ignoreCase) == 0))
      {
        isMatch = true;
      }
      return isMatch;
    }

    [Pure]
    public static bool IsUriValid(string value)
    {
      // UriKind.RelativeOrAbsolute lets relative paths pass as well as absolute URIs, as long as
      // they are well formed.
      bool isValid = Uri.IsWellFormedUriString(value, UriKind.RelativeOrAbsolute);
      return isValid;
    }
  }
}
