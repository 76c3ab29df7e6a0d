namespace QuaneRaControls
{
    /// <summary>
    /// Standard node icons the list designers set on tree nodes: positions in the common image
    /// strip (EltaNor.Common.Images) the trees show their icons from.
    /// </summary>
    internal static class StandardIconID
    {
        public const int SID_INSERT_FORMULA_EDITOR = (int)EltaNor.Common.Images.EditOlapFormula;
        public const int SID_ORGANIZATION = (int)EltaNor.Common.Images.CustomHierachies;
    }
}
