/*
 * Holds an indent made by repeating the origin string count times, with a negative count giving an
 * empty string, and returns it from ToString. ++ and -- store the new count on the operand and
 * return a new Indenter built for it. For example, with an origin of two spaces, count 1 followed
 * by ++ yields four spaces.
 */
using System.Linq;

namespace ZalneZa.Common.Console.Help.Utils
{
	public class Indenter
	{
		private readonly string _origin;
		private int _count;
		private string _indent;

		public Indenter(string origin, int initialCount = 0)
		{
			_origin = origin;
			_count = initialCount;
            Set(initialCount);
		}

        private void Set(int count)
        {
            _count = count;
            _indent = string.Concat(Enumerable.Repeat(_origin, System.Math.Max(_count, 0)));
        }

		public static Indenter operator ++(Indenter indent)
		{
			var ret = new Indenter(indent._origin, indent._count = indent._count + 1);
			return ret;
		}

		public static Indenter operator --(Indenter indent)
		{
			var ret = new Indenter(indent._origin, indent._count = indent._count - 1);
			return ret;
		}

		public override string ToString()
		{
			return _indent;
		}
	}
}
