using System;
namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Marks ( M ) a Variable of type 'SapBW Variable'
    /// Text ( T ) a Text Variable (2.3.X)
    /// Hierarchy ( H ) a Hierarchy Variable (2.3.X)
    /// Hierarchy Node ( N ) a Hierarchy Node Variable (2.3.X)
    /// Formula ( F ) a Formula Variable
    /// Cube/Schema ( Z ) indicates, from which cube the Variable gets its values (2.3.X)
    /// DB2 Query Prompt ( Q ) a DB2 Query Prompt Variable
    /// Date ( D ) a Date Variable
    /// Alpha Numeric ( A ) an Alpha Numeric Variable
    /// Symbol ( S ) a Symbol Variable
    /// Customer Exit ( C ) a Customer Exit Variable
    /// Customer ( O ) a Customer Variable
    /// </summary>
    /// <remarks>Uses the abbreviatins from SAP</remarks>
    public enum SapVariableValueType
    {
        /// <summary>
        /// Each value is the character code of the one-letter abbreviation, so a code read as a
        /// char casts straight to this enum; for example 'M' gives Marks.
        /// </summary>
        Marks = 'M',
        Text = 'T',
        Formula = 'F',
        Hierarchy = 'H',
        HierarchyNode = 'N',
        Cube = 'Z',
        DB2QueryPrompt = 'Q',
        Date = 'D',
        AlphaNumeric = 'A',
        Symbol = 'S',
        CustomerExit = 'C',
        Customer = 'O',
        /// <summary>
        /// Range, Multiple, Single and Default use the same one-letter scheme but are not in the
        /// summary list.
        /// </summary>
        Range = 'R',
        Multiple = 'U',
        Single = 'I',
        Default = 'P',
    }
    /// <summary>
    /// These members carry no letter codes and number from zero in declaration order, so reordering
    /// them changes their numeric values.
    /// </summary>
    public enum SapVariableEntryType
    {
        Marks,
        Text,
        Formula,
        Hierarchy,
        HierarchyNode,
        DB2QueryPrompt,
        Date,
        AlphaNumeric,
        Symbol,
        CustomerExit,
        Customer,
    }
    public enum SapVariableType
    {
        AlphaNumericMaximumLength,
        Customer,
        Date,
        DateCharacterMaximumLength,
        Error,
        Formula,
        Hierarchy,
        HierarchyNode,
        MasterInfoObject,
        MemberUniqueName,
        TransactionType,
        UOM,
        CurrencyUnit,
    }
}
