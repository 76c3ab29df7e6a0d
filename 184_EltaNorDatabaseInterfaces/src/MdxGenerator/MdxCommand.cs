/*
 * Accumulates MDX text in one StringBuilder that the builder classes append to; Command returns
 * the text written so far.
 */
using System.Text;
namespace EltaNor.DatabaseInterfaces.MdxGenerator
{
	public class MdxCommand
	{
		private readonly StringBuilder _mdxCommand = new StringBuilder();

		public string Command
		{
			get
			{
				return this._mdxCommand.ToString();
			}
		}

		public void Reset()
		{
			this._mdxCommand.Length = 0;
		}

		/// <summary>
		/// T is unconstrained, so Append(object) runs and writes the value's ToString text; a null
		/// value appends nothing.
		/// </summary>
		public void Append<T>(T value)
		{
			this._mdxCommand.Append(value);
		}
	}
}
