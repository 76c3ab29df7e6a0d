/*
 * Wraps a component identifier as a non-empty string, built from an integer or text.
 */
using ZalneZa.Common.Validation;

namespace ZalneZa.Log
{
	public class ComponentId
	{
		private string _id;

		public ComponentId(int id)
		{
			_id = id.ToString();
		}

		public ComponentId(string id)
		{
			ArgumentValidator.IsNotNullOrEmpty("id", id);

			_id  = id;
		}

		public override string ToString()
		{
			return _id;
		}
	}
}
