/*
 * Pairs an engine ID with a page ID as a value fixed at construction, whose equality and hash both
 * depend on the two parts, which lets it act as a key in hashed collections.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
	public class EngineContextID
	{
		#region Fields
		private EngineID _engineid;
		private PageID _pageid;
		#endregion

		#region Construction
		public EngineContextID(EngineID engineid, PageID pageid)
		{
			_engineid = engineid;
			_pageid = pageid;
		}
		#endregion

		#region Implementation
		public EngineID Engine
		{
			get { return _engineid; }
		}
		public PageID Page
		{
			get { return _pageid; }
		}
        public override int GetHashCode()
        {
            // The sum of the two hashes wraps instead of throwing on overflow; swapping engine and
            // page hashes gives the same value, which Equals still tells apart.
            return unchecked(_engineid.GetHashCode() + _pageid.GetHashCode());

        }
		public override bool Equals(object obj)
		{
			// Requiring the exact same runtime type means an instance of a derived type never
			// equals a base instance, so Equals stays symmetric.
			if (obj == null || GetType() != obj.GetType())
				return false;
			EngineContextID context = obj as EngineContextID;
			if (context == null)
				return false;
			if (context._engineid.Equals(_engineid) && context._pageid.Equals(_pageid))
				return true;
			return false;
		}
		#endregion
	}
}
