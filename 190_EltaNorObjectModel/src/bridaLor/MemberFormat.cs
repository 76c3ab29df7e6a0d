namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Order of parts in a member label, with Bracket showing which part is in brackets; the
    /// numbers are stored, so append only.
    /// </summary>
    public enum MemberFormat
    {
        Index_None = 0,
        Alias_None = 1,
        Index_Alias = 2,
        Alias_Index = 3,
        Bracket_Index_Alias = 4,
        Bracket_Alias_Index = 5,
        Attribute_None = 6,
        Index_Attribute = 7,
        Attribute_Index = 8,
        Alias_Attribute = 9,
        Attribute_Alias = 10,
        Bracket_Index_Attribute = 11,
        Bracket_Attribute_Index = 12,
        Bracket_Alias_Attribute = 13,
        Bracket_Attribute_Attribute = 14,
        Index_Bracket_Alias = 15,
        Alias_Bracket_Index = 16,
        // The name the report pane (169) gives a new point of view's format: the member's number with its alias.
        ShowLevelNumber = Index_Alias
    }
}
