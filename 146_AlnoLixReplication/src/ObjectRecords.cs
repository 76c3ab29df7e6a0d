/*
 * Groups the DataSets loaded for one object type: one for the main table and one each for the O,
 * X, H and Y tables. Callers set and read them through properties, and Close clears and disposes
 * whichever sets are assigned.
 */
using System.Data;

namespace AlnoLix.Replication
{
    internal class ObjectRecords
    {
		private DataSet table = null;
		private DataSet tableO = null;
		private DataSet tableX = null;
		private DataSet tableH = null;
		private DataSet tableY = null;
		private string objectType = null;

        public ObjectRecords()
		{
		}

		public void Close()
		{
			// Each set is checked on its own, so Close works when only some of the tables were
			// loaded.
			if(table!=null)
			{
				table.Clear();
				table.Dispose();
			}
			if(tableO!=null)
			{
				tableO.Clear();
				tableO.Dispose();
			}
			if(tableX!=null)
			{
				tableX.Clear();
				tableX.Dispose();
			}
			if(tableH!=null)
			{
				tableH.Clear();
				tableH.Dispose();
			}
			if(tableY!=null)
			{
				tableY.Clear();
				tableY.Dispose();
			}
		}

		public string ObjectType
		{
			get{return objectType;}
			set{objectType=value;}
		}

		public DataSet Table
		{
			get{return table;}
			set{table = value;}
		}

		public DataSet TableO
		{
			get{return tableO;}
			set{tableO = value;}
		}

		public DataSet TableX
		{
			get{return tableX;}
			set{tableX = value;}
		}

		public DataSet TableH
		{
			get{return tableH;}
			set{tableH = value;}
		}

		public DataSet TableY
		{
			get{return tableY;}
			set{tableY = value;}
		}
	}
}
