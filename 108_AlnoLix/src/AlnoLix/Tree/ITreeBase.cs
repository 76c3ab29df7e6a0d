/*
 * Requires implementers to report a Guid identification and an object type string.
 */
using System;

namespace AlnoLix.Tree
{
    public interface ITreeBase
	{
		Guid Identification();
		String ObjectType();
	}
}
