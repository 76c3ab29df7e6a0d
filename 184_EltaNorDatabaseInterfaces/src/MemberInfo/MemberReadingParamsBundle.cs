/*
 * Groups member reading parameters that share one additional parameter and one get-parameters
 * object. Entries are appended through AddMemberReadingParams, counted by IsEmpty and
 * IsSingleValueRead, and enumerated as their member unique names.
 */
using EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams;
using System;
using System.Collections;
using System.Collections.Generic;
namespace EltaNor.DatabaseInterfaces.MemberInfo
{
	public class MemberReadingParamsBundle : IEnumerable<string>, IEnumerable
	{
		private readonly MemberGetParams _memberGetParams;

		private readonly MemberAdditionalParam _additionalParams;

		private readonly List<IMemberReadingParams> _memberReadingParams;

		public MemberAdditionalParam AdditionalParams
		{
			get
			{
				return this._additionalParams;
			}
		}

		public IList<IMemberReadingParams> MemberReadingParams
		{
			get
			{
				// AsReadOnly wraps the live list without copying it, so entries added later appear
				// through the returned view, which rejects changes.
				return this._memberReadingParams.AsReadOnly();
			}
		}

		public bool IsEmpty
		{
			get
			{
				return this._memberReadingParams.Count == 0;
			}
		}

		public bool IsSingleValueRead
		{
			get
			{
				return this._memberReadingParams.Count == 1;
			}
		}

		public MemberReadingParamsBundle(MemberAdditionalParam additionalParams, MemberGetParams memberGetParams)
		{
			this._additionalParams = additionalParams;
			this._memberGetParams = memberGetParams;
			this._memberReadingParams = new List<IMemberReadingParams>(0);
		}

		public void AddMemberReadingParams(IMemberReadingParams memberReadingParams)
		{
			this._memberReadingParams.Add(memberReadingParams);
		}

		public void AddMemberReadingParams(IList<IMemberReadingParams> memberReadingParams)
		{
			// AddRange throws ArgumentNullException for a null list; otherwise it appends the
			// entries in the list's order.
			this._memberReadingParams.AddRange(memberReadingParams);
		}

		public IEnumerator<string> GetEnumerator()
		{
			// Enumeration projects each entry to its MemberUniqeName through
			// CustomEnumeratorUnstable.
			Func<IMemberReadingParams, string> p = (IMemberReadingParams item) => item.MemberUniqeName;
			return new CustomEnumeratorUnstable<IMemberReadingParams, string>(this._memberReadingParams, p);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
