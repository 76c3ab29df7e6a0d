/*
 * Holds one calculated member's definition, tied to a ProjectCalculationEx that supplies its name.
 * Load and Save persist it as a CALCULATION XML element, and it builds the MDX CREATE SESSION
 * MEMBER and DROP MEMBER text for it. Both statements are built on first read and cached. Load and
 * every setter except CreationOrder call OnChange to clear the caches, so the next read rebuilds
 * them from current fields. OnChange is public, so other code can clear the caches too.
 */
using QuateTo.Tools.Xml;
using System;
using System.Text;

using EltaNor.Common;

// Do not localize any of the constant strings in this file
//LocalizableStrings.cs revision: 1.0.3

namespace Torvodex.Olap.ObjectModel
{
  // ********************************************************************
  // CalculationModel - calculation model

  internal sealed class CalculationModel
  {
    /// <summary>
    /// Only the calculation's Name is used here, as the member name in both statements.
    /// </summary>
    private ProjectCalculationEx calculation;
    private string cube;
    private string dimension;
    private string hierarchy;
    private string parentMember;
    private string expression;
    private string format;
    private int solveOrder;
    private bool visible;
    private int creationOrder;
    
    /// <summary>
    /// A null value means the statement has to be rebuilt on its next read.
    /// </summary>
    private string createStatement, dropStatement;

    // ------ constructor -----------------------------------------------

    public CalculationModel(ProjectCalculationEx _calculation)
    {
      calculation = _calculation;

      // Cube, dimension, hierarchy, parent member and format start out null; the other fields get
      // defaults, so a fresh model's member evaluates to 0, is visible and has no solve order.
      expression = "0";
      solveOrder = 0;
      creationOrder = 0;
      visible = true;
    }

    // ------ properties ------------------------------------------------

    public string Cube
    {
      get
      {
        return cube;
      }
      set
      {
        cube = value;
        OnChange();
      }
    }

    public string Dimension
    {
      get
      {
        return dimension;
      }
      set
      {
        dimension = value;
        OnChange();
      }
    }

    public string Hierarchy
    {
      get
      {
        return hierarchy;
      }
      set
      {
        hierarchy = value;
        OnChange();
      }
    }

    public string ParentMember
    {
      get
      {
        return parentMember;
      }
      set
      {
        parentMember = value;
        OnChange();
      }
    }

    public string Expression
    {
      get
      {
        return expression;
      }
      set
      {
        expression = value;
        OnChange();
      }
    }

    public string Format
    {
      get
      {
        return format;
      }
      set
      {
        format = value;
        OnChange();
      }
    }

    public int SolveOrder
    {
      get
      {
        return solveOrder;
      }
      set
      {
        solveOrder = value;
        OnChange();
      }
    }

    public bool Visible
    {
      get
      {
        return visible;
      }
      set
      {
        visible = value;
        OnChange();
      }
    }

    public int CreationOrder
    {
      get
      {
        return creationOrder;
      }
      set
      {
        // No cache reset here, because neither statement includes the creation order.
        creationOrder = value;
      }
    }

    // ------ load and save ---------------------------------------------

    public void Load(string xml, bool fullLoad)
    {
      XmlLoader loader = new XmlLoader(xml, true);

      // With fullLoad false, the current cube, dimension and hierarchy are kept and only the
      // remaining fields are read from the XML.
      if (fullLoad)
      {
        loader.ReadElement("CUBE", out cube);
        loader.ReadElement("DIMENSION", out dimension);
        loader.ReadElement("HIERARCHY", out hierarchy);
      }
      loader.ReadElement("PARENT_MEMBER", out parentMember);
      loader.ReadElement("EXPRESSION", out expression);
      loader.ReadElement("FORMAT", out format);
      loader.ReadElement("VISIBLE", out visible);
      loader.ReadElement("SOLVE_ORDER", out solveOrder);
      loader.ReadElement("CREATION_ORDER", out creationOrder);

      // Needed because the fields above were written directly rather than through the setters.
      OnChange();
    }

    public string Save()
    {
      // Save always writes all nine fields, including the three that Load skips when fullLoad is
      // false.
      XmlBuilder builder = new XmlBuilder("CALCULATION", 1);

      builder.AddElement("CUBE", cube);
      builder.AddElement("DIMENSION", dimension);
      builder.AddElement("HIERARCHY", hierarchy);
      builder.AddElement("PARENT_MEMBER", parentMember);
      builder.AddElement("EXPRESSION", expression);
      builder.AddElement("FORMAT", format);
      builder.AddElement("VISIBLE", visible);
      builder.AddElement("SOLVE_ORDER", solveOrder);
      builder.AddElement("CREATION_ORDER", creationOrder);

      return builder.Result;
    }

    public string CreateStatement
    {
      get
      {
        if (createStatement == null)
        {
          StringBuilder sb = new StringBuilder("CREATE SESSION MEMBER [");
          sb.Append(cube);
          sb.Append("].");

          // The parent member, when set, takes the place of the hierarchy. Both are appended
          // without brackets, so they must already be in bracketed form. For example, cube Sales,
          // hierarchy [Time], name Growth and expression 1+1 give CREATE SESSION MEMBER
          // [Sales].[Time].[Growth] AS '1+1'.
          if (String.IsNullOrEmpty(parentMember))
            sb.Append(hierarchy);
          else
            sb.Append(parentMember);

          sb.Append(".[");
          sb.Append(calculation.Name);
          sb.Append("] AS '");
          sb.Append(expression);
          sb.Append('\'');

          // The clause is added only for hidden members, so the text it writes is always VISIBLE =
          // 0.
          if (!visible)
          {
            sb.Append(", VISIBLE = ");
            sb.Append(visible ? "1" : "0");
          }

          // A solve order of 0 is left out; a solve order of 5 appends ", SOLVE_ORDER = 5".
          if (solveOrder != 0)
          {
            sb.Append(", SOLVE_ORDER = ");
            sb.Append(solveOrder);
          }

          // A null or empty format adds no FORMAT_STRING clause.
          if(!String.IsNullOrEmpty(format))
          {
            sb.Append(", FORMAT_STRING = '");
            sb.Append(format);
            sb.Append('\'');
          }

          createStatement = sb.ToString();
        }

        return createStatement;
      }
    }

    public string DropStatement
    {
      get
      {
        if (dropStatement == null)
        {
          // The hierarchy is always used here, even when CreateStatement placed the member under a
          // parent member; the example above gives DROP MEMBER [Sales].[Time].[Growth].
          StringBuilder sb = new StringBuilder("DROP MEMBER [");
          sb.Append(cube);
          sb.Append("].");
          sb.Append(hierarchy);
          sb.Append(".[");
          sb.Append(calculation.Name);
          sb.Append("]");

          dropStatement = sb.ToString();
        }

        return dropStatement;
      }
    }

    // -----------------------------------------------------------------

    public void OnChange()
    {
      // Both caches are cleared together, so neither statement can be read from stale fields.
      createStatement = null;
      dropStatement = null;
    }
  }
}
