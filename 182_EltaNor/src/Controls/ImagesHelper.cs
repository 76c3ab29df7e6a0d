/*
 * Picks a level icon by level number.
 */
namespace EltaNor.Controls
{
	public class ImagesHelper
	{
		public static Common.Images GetLevelImage(Torvodex.Olap.ObjectModel.ILevel level)
		{
			if (level != null)
			{
				// Numbers 0 to 5 map to Level1 to Level6, e.g. 2 gives Level3. Null or any other
				// number gives LevelsAll.
				switch (level.Number)
				{
					case 0: return Common.Images.Level1;
					case 1: return Common.Images.Level2;
					case 2: return Common.Images.Level3;
					case 3: return Common.Images.Level4;
					case 4: return Common.Images.Level5;
					case 5: return Common.Images.Level6;
				}
			}

			return Common.Images.LevelsAll;
		}
	}
}
