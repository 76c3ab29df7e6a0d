/*
 * Fill patterns numbered implicitly from ptNone 0 to ptSCrossUpDown 18, so inserting or reordering
 * members changes every later value.
 */
namespace EvroLix.InteropSpreadsheet
{
    public enum PatternType
    {
        ptNone,
        ptSolid,
        ptDDotsClose,
        ptDDots,
        ptSDotsClose,
        ptSDots,
        ptSDotsApart,
        ptDLineHoriz,
        ptDLineVert,
        ptDLineDown,
        ptDLineUp,
        ptDCrossUpDown,
        ptTCrossUpDown,
        ptSLineHoriz,
        ptSLineVert,
        ptSLineDown,
        ptSLineUp,
        ptSLineCross,
        ptSCrossUpDown,
    }
}
