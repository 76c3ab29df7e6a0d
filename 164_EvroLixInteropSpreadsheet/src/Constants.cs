/*
 * Holds the numeric codes that callers pass to and read back from the spreadsheet COM types, as
 * two plain int-backed enums.
 */
namespace EvroLix.InteropSpreadsheet
{
	/// <summary>
	/// Bounds of the colour table: valid indices run from cindFirst, 1, to cindLast, 64.
	/// </summary>
	public enum ColorTableIndex
	{
		cindFirst = 1,
		cindLast = 64
	}
	public enum Constants
	{
		/// <summary>
		/// A member without an explicit value takes the previous value plus one, so many names
		/// share a number: adA1 is 1, adR1C1 restarts at 0, adMaximized is 1, and adXLS97 is 2
		/// because it follows adAdapt = 1. Enum.ToString on a shared value may return any of its
		/// names, and two names with the same value cannot both be case labels in one switch.
		/// </summary>
		adCellTypeLastCell, adA1, adR1C1 = 0, adNormal = 0, adMaximized, adMinimized, adAdapt = 1, adXLS97, adXLT97, adXLS95,
		adXLT95, adText, adCSV, adSheet = 4, adEditorSelect = 20039, adEditorRect = 20040, adEditorCircle = 20041, adEditorLine = 20042, adEditorPolygon = 20049, adEditorText = 20051,
		/// <summary>
		/// Horizontal alignments 0 to 5, vertical ones 0, 16, 32 and 48, and rotations 0, 256, 512
		/// and 768 use separate bits, so adHAlignCenter | adVAlignBottom | adClockWise gives 2 + 32
		/// + 768 = 802.
		/// </summary>
		adEditorEmptyRect = 20054, adEditorEmptyCircle = 20055, adEditorArrow = 20056, adEditorEmptyPolygon = 20057, adEditorArc = 20058, adEditorEmptyArc = 20059, adEditorPicture = 20061, adHAlignGeneral = 0, adHAlignLeft = 1, adHAlignCenter = 2,
		adHAlignRight = 3, adHAlignFill = 4, adHAlignJustify = 5, adVAlignTop = 0, adVAlignCenter = 16, adVAlignBottom = 32, adVAlignJustify = 48, adNoRotation = 0, adTopToBottom = 256, adCounterClockWise = 512,
		adClockWise = 768, adHorizontal = 1, adVertical, adBoth = 3, adAutoFillArithmetic = 0, adAutoFillGeometric, adAutoFillDate, adAutoFillAutomatic, adAutoFillDay = 0, adAutoFillWorkday,
		/// <summary>
		/// Each of the six border values is a single bit, and adBorderAll is their sum,
		/// 1+2+4+8+16+32 = 63.
		/// </summary>
		adAutoFillMonth, adAutoFillYear, adBorderLeft = 1, adBorderTop = 2, adBorderRight = 4, adBorderBottom = 8, adBorderVCenter = 16, adBorderHCenter = 32, adBorderAll = 63, adFillNone = 24,
		adFillSolid = 1, adNone = 0, adSolid = 16, adDot = 1, adDash, adDashDot, adDash2Dot, adHairline, adDouble, adTriple,
		adSingle, adMoveAndSize = 1, adMove, adFreeFloating, adScreen = 1, adPrinter, adPicture = -4147, adBitmap = 2, adLandscape = 2, adPortrait = 1,
		/// <summary>
		/// The paper sizes count up from adPaperLETTER = 1, so adPaperA4 is 9 and
		/// adPaperFANFOLD_LGL_GERMAN is 41.
		/// </summary>
		adPaperLETTER = 1, adPaperLETTERSMALL, adPaperTABLOID, adPaperLEDGER, adPaperLEGAL, adPaperSTATEMENT, adPaperEXECUTIVE, adPaperA3, adPaperA4, adPaperA4SMALL,
		adPaperA5, adPaperB4, adPaperB5, adPaperFOLIO, adPaperQUARTO, adPaper10X14, adPaper11X17, adPaperNOTE, adPaperENV_9, adPaperENV_10,
		adPaperENV_11, adPaperENV_12, adPaperENV_14, adPaperCSHEET, adPaperDSHEET, adPaperESHEET, adPaperENV_DL, adPaperENV_C5, adPaperENV_C3, adPaperENV_C4,
		adPaperENV_C6, adPaperENV_C65, adPaperENV_B4, adPaperENV_B5, adPaperENV_B6, adPaperENV_ITALY, adPaperENV_MONARCH, adPaperENV_PERSONAL, adPaperFANFOLD_US, adPaperFANFOLD_STD_GERMAN,
		/// <summary>
		/// The colours count up from adWhite = 1 to adDarkGrey = 16.
		/// </summary>
		adPaperFANFOLD_LGL_GERMAN, adWhite = 1, adBlack, adRed, adYellow, adLightGreen, adLightBlue, adBlue, adMagenta, adDarkGreen, adDarkRed,
		adDarkBlue, adBrown, adViolett, adBlueGreen, adGrey, adDarkGrey
	}
}
