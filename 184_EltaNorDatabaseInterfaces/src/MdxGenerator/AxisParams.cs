/*
 * Gathers the inputs for building one query axis: its member lists, an optional enumerator of
 * dimension property names, and the axis name.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Axes;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
using System.Collections.Generic;
namespace EltaNor.DatabaseInterfaces.MdxGenerator
{
	internal class AxisParams
	{
		private readonly IList<MembersInfo> _membersInfo;

		private readonly IEnumerator<string> _dimensionPropertiesEnumerator;

		private readonly IAxisName _axisName;

		public IList<MembersInfo> MembersInfo
		{
			get
			{
				return this._membersInfo;
			}
		}

		internal IEnumerator<string> DimensionPropertiesEnumerator
		{
			get
			{
				return this._dimensionPropertiesEnumerator;
			}
		}

		internal IAxisName AxisName
		{
			get
			{
				return this._axisName;
			}
		}

		/// <summary>
		/// True only when a dimension property enumerator was passed in; the parameterless and
		/// name-only constructors leave it null.
		/// </summary>
		internal bool HasDimensionProperties
		{
			get
			{
				return this._dimensionPropertiesEnumerator != null;
			}
		}

		internal AxisParams() : this(null, null)
		{
		}

		internal AxisParams(AxisName axisName) : this(null, axisName)
		{
		}

		internal AxisParams(IEnumerator<string> dimensionPropertiesEnumerator, AxisName axisName)
		{
			// Every constructor ends here, so the member list always exists and starts empty.
			// Capacity 1 suits a single list and grows as AddMembersInfo appends.
			this._membersInfo = new List<MembersInfo>(1);
			this._dimensionPropertiesEnumerator = dimensionPropertiesEnumerator;
			this._axisName = axisName;
		}

		internal void AddMembersInfo(MembersInfo axisMembersInfo)
		{
			this._membersInfo.Add(axisMembersInfo);
		}
	}
}
