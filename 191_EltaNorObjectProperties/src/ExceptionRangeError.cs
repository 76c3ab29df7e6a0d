/*
 * Pairs a tree node with an ExceptionRangeErrorType. From that type it derives the column index
 * the error applies to, and through Reason it turns the same type into a localized message.
 */
using System.Windows.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectProperties.Resources;
using QuaneRaControls;

namespace EltaNor.ObjectProperties
{
	public class ExceptionRangeError
	{
		public ITreeNode m_node;
		public ExceptionRangeErrorType m_type;
		/// <summary>
		/// Set only by the constructor: 4 for both lower-bound kinds, 5 for both upper-bound kinds
		/// and 6 for colorType. A value outside the enum leaves it at 0.
		/// </summary>
		public int m_column;


		public ExceptionRangeError(ITreeNode node, ExceptionRangeErrorType type)
		{
			m_node = node;
			m_type = type;
			switch (m_type)
			{
				case ExceptionRangeErrorType.lBoundPercent:
					m_column = 4;
					break;
				case ExceptionRangeErrorType.uBoundPercent:
					m_column = 5;
					break;
				case ExceptionRangeErrorType.lBoundHigher:
					m_column = 4;
					break;
				case ExceptionRangeErrorType.uBoundLower:
					m_column = 5;
					break;
				case ExceptionRangeErrorType.colorType:
					m_column = 6;
					break;
			}
		}

		public string Reason
		{
			get
			{
				// Stays empty for any value outside the five enum members, so Reason then returns
				// an empty string.
				string strReason = "";
				switch (m_type)
				{
					case ExceptionRangeErrorType.lBoundPercent:
						strReason = Strings.LBOUND_PERCENT_ERROR;
						break;
					case ExceptionRangeErrorType.uBoundPercent:
						strReason = Strings.UBOUND_PERCENT_ERROR;
                        break;
					case ExceptionRangeErrorType.lBoundHigher:
						strReason = Strings.LBOUND_HIGHER_ERROR;
                        break;
					case ExceptionRangeErrorType.uBoundLower:
						strReason = Strings.UBOUND_LOWER_ERROR;
                        break;
					case ExceptionRangeErrorType.colorType:
						strReason = Strings.COLOR_ERROR;
                        break;
				}
				return strReason;
			}
		}
	}
}
