/*
 * Value kinds for document elements; Null is zero and the others follow in order.
 */
using System;

namespace EvroLix.WebServices.Application.Classes.Document
{
	internal enum ElementValueType
	{
		Null,
		Boolean,
		Int,
		Long,
		Double,
		String,
		Element,
		Array
	}
}
