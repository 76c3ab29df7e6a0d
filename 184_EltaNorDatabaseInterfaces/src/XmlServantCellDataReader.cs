using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseInterfaces
{
	/// <remarks>
	/// XML-Struktur:
	/// <OlapInfo name="MTD_4" default_query="True">
	/// 	<CellInfo>
	/// 		<Column name="[Measures].[R07K07] MTD" xsi:type="xsd:decimal">
	/// 			<Default></Default>
	/// 		</Column>
	/// 	</CellInfo>
	/// </OlapInfo>
	/// 
	/// <CellData>
	/// 	<Cell CellOrdinal="0">
	/// 		<value>10120.22931500000</value>
	/// 	</Cell>
	/// </CellData>
	/// </remarks>
	public class XmlServantCellDataReader : IOlapCellDataReader
	{
		XmlElement m_xml = null;
		DataTable m_tableColumns = null;
		bool m_bClosed = true;

		XmlNode m_nodeCellData = null;
		XmlNode m_nodeLastCell = null;
		int m_iLastCellIndex = 0;
		ArrayList m_arrResult = null;
		int m_dataAreaSize = 0;

		#region Constructors, destructors
		///<summary>
		/// Создает объект, управляющий доступом
		/// </summary>
		/// <exception cref="System.ArgumentNullException"></exception>
		public XmlServantCellDataReader(XmlElement xml)
		{
			m_bClosed = true;
			if (xml == null)
			{
				throw new ArgumentNullException("Read XML is null");
			}
			this.m_xml = xml;
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(m_xml.OwnerDocument.NameTable);
			nsmgr.AddNamespace("defaultNs", m_xml.NamespaceURI);
			XmlNode cellNode = m_xml.SelectSingleNode("defaultNs:OlapInfo/defaultNs:CellInfo", nsmgr);
			if (cellNode != null)
			{
				m_tableColumns = new DataTable();
				for (XmlNode column = cellNode.FirstChild; column != null; column = column.NextSibling)
				{
					if (column.NodeType == XmlNodeType.Element)
					{
						string fieldname = column.Attributes["name"].Value;
						// Keeps the text inside the last bracket pair. For example,
						// "[Measures].[R07K07] MTD" gives "R07K07".
						int nPos = fieldname.LastIndexOf('[');
						if (nPos > -1) fieldname = fieldname.Substring(nPos + 1);
						nPos = fieldname.IndexOf(']');
						if (nPos > -1) fieldname = fieldname.Substring(0,nPos);
						DataColumn tablecolumn = m_tableColumns.Columns.Add(fieldname);
						// The caption holds the element name of the CellInfo entry. GetCell
						// matches value elements in a cell by this name.
						tablecolumn.Caption = column.Name;
						if (column.Attributes["type"] != null)
						{
							string type = column.Attributes["type"].Value;
							tablecolumn.ExtendedProperties.Add("type", type);
						}
						XmlNode node = column.SelectSingleNode("defaultNs:Default", nsmgr);
						if (node != null)
						{
							string defaultValue = node.InnerText;
							tablecolumn.ExtendedProperties.Add("default", defaultValue);
						}
					}
				}
				// The reader opens only when CellInfo exists. It closes again if CellData or any
				// columns are missing.
				m_bClosed = false;
			}
			//находим секцию описывающую содержимое ячеек
			if (!m_bClosed)
			{
				// CellData is looked for only among the direct children of the answer element.
				m_nodeCellData = m_xml.FirstChild;
				while ((m_nodeCellData != null) && (m_nodeCellData.Name != "CellData"))
				{
					m_nodeCellData = m_nodeCellData.NextSibling;
				}
				//найти секцию с содержимым ячеек не удалось
				if (m_nodeCellData == null)
				{
					m_bClosed = true;
					return;
				}
			}
			//не найдено ни одной колонки таблицы
			if (m_tableColumns == null || m_tableColumns.Columns.Count == 0)
			{
				m_bClosed = true;
				return;
			}
			//массив для хранения содержимого ячеек таблицы
			m_arrResult = new ArrayList(m_tableColumns.Columns.Count);
			for (int i = 0; i < m_tableColumns.Columns.Count; i++)
			{
				m_arrResult.Add(null);
			}
			m_dataAreaSize = 1;
			int axis_id = 0;
			int cnt = 1;
			while (cnt > 0)
			{
				// The cell count is the product of the member counts of Axis0, Axis1 and so on,
				// stopping at the first axis with no members. For example, 3 members on Axis0 and
				// 4 on Axis1 give 12 cells. With no axes the size stays 1.
				m_dataAreaSize *= cnt;
				XmlNodeList axes = m_xml.SelectNodes("//defaultNs:Axes/defaultNs:Axis[@name='Axis"+axis_id+"']/defaultNs:Tuples/defaultNs:Tuple/defaultNs:Member", nsmgr);
				cnt = axes.Count;
				++axis_id;
			}
		}

		///<summary>
		/// Деструктор класса
		/// </summary>
		~XmlServantCellDataReader()
		{
			Dispose(false);
		}
		#endregion
		#region Методы класса
		///<summary>
		/// Выбирает ячейку по порядковому индексу
		/// </summary>
		/// <param name="cellIndex">порядковый индекс ячейки</param>
		public bool GetCell(int cellIndex)
		{
			bool result = true;
			if (cellIndex >= m_dataAreaSize)
			{
				result = false;
			}
			else
			{
				string cell_ordinal = cellIndex.ToString();
				XmlNode xelCell;
				// Scanning resumes after the last found cell only for a larger index. Any other
				// index restarts from the first cell.
				if ((m_nodeLastCell != null) && (cellIndex > m_iLastCellIndex))
				{
					//порядковый индекс запрошенной ячейки больше чем предыдущий выбранный индекс
					//ищем ячейку , начиная с последней найденной ячейки
					xelCell = m_nodeLastCell.NextSibling;
				}
				else
				{
					//ищем ячейку по порядку начиная с первой ячейки
					xelCell = m_nodeCellData.FirstChild;
				}
				while ((xelCell != null))
				{
					if (xelCell.NodeType == XmlNodeType.Element)
					{
						string ordinalvalue = xelCell.Attributes["CellOrdinal"].Value;
						int ordinali;
						// Cells without a numeric ordinal are skipped rather than compared.
						if (ordinalvalue == null || !int.TryParse(ordinalvalue,out ordinali))
						{
							xelCell = xelCell.NextSibling;
							continue;
						}
						if (ordinali == cellIndex)
						{
							//нашли одмитимую ячейку, прерываем цикл
							break;
						}
						// Cells are taken to be in ascending CellOrdinal order. A missing ordinal
						// means an empty cell, and its columns get defaults below.
						if (ordinali > cellIndex)
						{
							//не нашли запрошенную ячейку
							xelCell = null;
							break;
						}
					}
					xelCell = xelCell.NextSibling;
				}
				if (xelCell != null)
				{
					//нашли ячейку запроса, преобразуем данные и результатом в массив
					for (int i = 0; i < this.m_tableColumns.Columns.Count; i++)
					{
						string name = m_tableColumns.Columns[i].ColumnName;
						string caption = m_tableColumns.Columns[i].Caption;
						XmlNode valueNode = xelCell.FirstChild;
						while ((valueNode != null) && (valueNode.Name != caption))
						{
							valueNode = valueNode.NextSibling;
						}
						if (valueNode != null)
						{
							if (valueNode["Error"] != null)
							{
								// Error cells report IS_ERROR in GetCellStatus and read as null
								// through GetItem.
								m_arrResult[i] = DbError.Value;
							}
							else
							{
								// The declared column type wins, then the value's xsi:type, then
								// string.
								string resulttype = GetResultType(i, valueNode);
								m_arrResult[i] = XsdHelper.ObjectFromXML(resulttype, valueNode.InnerText);
							}
						}
						else
						{
							// A CELL_ORDINAL column missing from the cell takes the requested
							// index as text.
							if (name == "CELL_ORDINAL")
							{
								m_arrResult[i] = cell_ordinal;
							}
							else
							{
								m_arrResult[i] = GetDefaultResult(i);
							}
						}
					}
					m_nodeLastCell = xelCell;
					m_iLastCellIndex = cellIndex;
					return true;
				}
			}
			// When the cell is out of range or absent, every column is reset to its default so no
			// values from the previous cell remain. An absent cell inside the range still returns
			// true.
			for (int i = 0; i < m_arrResult.Count; ++i)
			{
				m_arrResult[i] = GetDefaultResult(i);
			}
			return result;
		}
		private object GetDefaultResult(int columnNumber)
		{
			if (this.m_tableColumns.Columns[columnNumber].ExtendedProperties.ContainsKey("default"))
			{
				string defaultvalue = (string)m_tableColumns.Columns[columnNumber].ExtendedProperties["default"];
				string resulttype = GetResultType(columnNumber, null);
				return XsdHelper.ObjectFromXML(resulttype, defaultvalue);
			}
			return null;
		}
		private string GetResultType(int columnNumber, XmlNode node)
		{
			if (m_tableColumns.Columns[columnNumber].ExtendedProperties.ContainsKey("type"))
			{
				return (string)m_tableColumns.Columns[columnNumber].ExtendedProperties["type"];
			}
			if (node != null)
			{
				XmlNode typeNode = node.Attributes.GetNamedItem("xsi:type");
				if (typeNode != null)
				{
					return typeNode.Value;
				}
			}
			return XsdHelper.XsdString;
		}

		/// <summary>
		/// Gets the state of a value from the specified column in the result set.
		/// </summary>
		/// <param name="columnIndex">The column index.</param>
		/// <returns>
		/// A <see cref="EltaNor.DatabaseInterfaces.ODBO.CellStatus">CellStatus</see>.
		/// </returns>
		public CellStatus GetCellStatus(int columnIndex)
		{
			if ((columnIndex >= 0) && 
				(columnIndex < this.m_tableColumns.Columns.Count))
			{
				object res = m_arrResult[columnIndex];
				if (res == null)
				{
					return CellStatus.IS_NULL;
				}
				if (res is DbError)
				{
					return CellStatus.IS_ERROR;
				}
				return CellStatus.IS_OK;
			}
			// A column index out of range is reported as an error.
			return CellStatus.IS_ERROR;
		}

		/// <summary>
		/// Returns a DataTable that describes the column metadata of the <see cref="IDataReader"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Data.DataTable"/> that describes the column metadata.
		/// </returns>
		public DataTable GetSchemaTable()
		{
			return m_tableColumns;
		}

		#endregion

		public int ColumnCount
		{
			get { return 0;
			}
		}

		public IEnumerable<string> Columns
		{
			get { return null; }
		}

		#region Свойства класса
		/// <summary>
		/// Если истина, то DataReader закрыт
		/// </summary>
		public bool IsClosed
		{
			get { return m_bClosed; }
		}
		#endregion

		public object GetItem(int index)
		{
			try
			{
				object value = m_arrResult[index];
				if (value is DbError)
				{
					value = null;
				}
				return value;
			}
			catch (NullReferenceException)
			{
				return null;
			}
		}

		public int GetColumnIndex(string name)
		{
			return m_tableColumns.Columns.IndexOf(name);
		}

		#region IDataReader Members
		/// <summary>
		/// построчное чтение не поддерживается, всегда возвращает false
		/// </summary>
		public bool Read()
		{
			// Cells are reached through GetCell, not by rows.
			return false;
		}

		/// <summary>
		/// закрывает обработчик ответа
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// нужно вызвать в конце использования класса
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose only drops the XML reference, and repeated calls do nothing more.
				if (!m_bClosed)
				{
					m_xml = null;
					m_bClosed = true;
				}
			}
		}
		#endregion
		}
}
