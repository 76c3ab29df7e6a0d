/*
 * Read-only snapshot of one model cube step as kept in its history, filled from a DataRow by
 * RefreshMember. While Loaded is false, every public getter calls GetMembers before returning its
 * field. No member is read at construction.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class ModelCubeStepHistory : HistoryBase {
		private Guid m_ID = Guid.Empty;
		private Int32 m_Ordinal = 0;
		private Guid m_IDModelCube = Guid.Empty;
		private Guid m_IDProjectCommand = Guid.Empty;
		private String m_MDXElementColumnSource = null;
		private String m_MDXElementRowSource = null;
		private String m_MDXSlicerMap = null;

		internal ModelCubeStepHistory(DataObjectBase Parent) : base(Parent) {
		}

		/// <summary>
		/// ID, Ordinal and IDModelCube are converted without a DBNull check, so the row must supply
		/// them. The project command id maps DBNull to Guid.Empty, and the three MDX text columns
		/// map DBNull to null.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_IDModelCube = DWConvertion.ToGuid(dr["IDModelCube"]);
			if (!(dr["IDProjectCommand"] is DBNull)) {
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			}
			else {
				m_IDProjectCommand = Guid.Empty;
			}
			if (!(dr["MDXElementColumnSource"] is DBNull)) {
				m_MDXElementColumnSource = (String)dr["MDXElementColumnSource"];
			}
			else {
				m_MDXElementColumnSource = null;
			}
			if (!(dr["MDXElementRowSource"] is DBNull)) {
				m_MDXElementRowSource = (String)dr["MDXElementRowSource"];
			}
			else {
				m_MDXElementRowSource = null;
			}
			if (!(dr["MDXSlicerMap"] is DBNull)) {
				m_MDXSlicerMap = (String)dr["MDXSlicerMap"];
			}
			else {
				m_MDXSlicerMap = null;
			}
		}

		public Guid ID {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_ID;
			}
		}

		public Int32 Ordinal {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_Ordinal;
			}
		}

		public Guid IDModelCube {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDModelCube;
			}
		}

		public Guid IDProjectCommand {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDProjectCommand;
			}
		}

		public String MDXElementColumnSource {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_MDXElementColumnSource;
			}
		}

		public String MDXElementRowSource {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_MDXElementRowSource;
			}
		}

		public String MDXSlicerMap {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_MDXSlicerMap;
			}
		}
	}
}
