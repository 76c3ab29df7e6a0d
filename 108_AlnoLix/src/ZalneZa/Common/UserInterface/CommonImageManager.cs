/*
 * Supplies this assembly's embedded images through ImageManager. It keeps one lazily created
 * instance, caches the large logo after its first load, and builds image strip resource names from
 * the assembly name and a pixel size.
 */
using System.Drawing;
using System.Reflection;

namespace ZalneZa.Common.UserInterface
{
  public sealed class CommonImageManager : ImageManager<CommonImages>
  {
    private static CommonImageManager _instance;
    private Image _logo;

    #region creation
    private CommonImageManager()
    { }

    public static CommonImageManager Singleton
    {
      get { return _instance ?? (_instance = new CommonImageManager()); }
    }
    #endregion

    public Image DorverenLogoLarge
    {
      get
      {
        if(_logo == null)
          _logo = LoadImage(string.Format("{0}.Resources.DorverenLogo.png", GetType().Assembly.GetName().Name));
        return _logo;
      }
    }

    protected override Assembly ResourceAssembly
    {
      get { return GetType().Assembly; }
    }

    /// <summary>
    /// Medium has no strip and yields null; Small maps to the 16-pixel strip, and any other size
    /// maps to the 32-pixel strip.
    /// </summary>
    protected override string GetImageStripName(ImageSize size)
    {
      if(size == ImageSize.Medium)
        return null;

      return string.Format("{0}.Resources.ImagesStrip{1}.png", GetType().Assembly.GetName().Name, size == ImageSize.Small ? 16 : 32);
    }

    protected override int GetIndex(CommonImages image)
    {
      return (int)image;
    }
  }
}
