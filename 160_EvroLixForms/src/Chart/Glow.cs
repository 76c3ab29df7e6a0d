/*
 * Clones this data-contract object through a shared cloner and casts the result back with as, so a
 * result that is not a Glow comes back as null.
 */
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;

namespace EvroLix.Forms.Chart
{
	[DataContract]
	public class Glow
	{
		public Glow Clone()
		{
			return EltaNor.Common.SerializableCloner.Clone(this) as Glow;
		}

	}
}
