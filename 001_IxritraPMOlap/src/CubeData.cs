/*
 * Holds a cube's name and description, both starting as empty strings.
 */
using System;

namespace Ixritra.PM.Olap
{
	public class CubeData
	{
		public string Name = String.Empty;
		public string Description = String.Empty;
	}
}
