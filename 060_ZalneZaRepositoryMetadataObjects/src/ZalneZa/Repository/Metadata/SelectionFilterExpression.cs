/*
 * Holds a fixed text fragment, such as a connector or bracket, and returns it unchanged from
 * ToString; equality stays by reference.
 */
namespace ZalneZa.Repository.Metadata
{
	/// <summary>
	/// Thể hiện một biểu thức trên SelectionFilter.
	/// </summary>
	public sealed class SelectionFilterExpression : SelectionFilterBase
	{
		private readonly string _expression;

		public SelectionFilterExpression(string expression)
		{
			_expression = expression;
		}

		public override string ToString()
		{
			return _expression;
		}
	}
}
