/*
 * Read-only view of one protocol entry that passes the user, description, group, module and time
 * straight through from the wrapped record.
 */
namespace ZalneZa.Repository.Metadata.Administration
{
	using System;
	using ZalneZa.Repository.Contracts.DataContracts;

	public class ProtocolData
	{
		private readonly ProtocolInfo _info;

		public ProtocolData(ProtocolInfo info) 
		{
			this._info = info;
		}

		public String UserName
		{
			get { return _info.UserName; }
		}

		public String Description
		{
			get { return _info.Description; }
		}

		public String Group
		{
			get{ return _info.Group; }
		}

		public String Module
		{
			get{ return _info.Module; }
		}

		public DateTime Time
		{
			get{ return _info.Time; }
		}
	}
}
