using System.Collections.Generic;
using Ironring.Management.MMC;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
  /// <summary>
  /// Manages images for MMC snapin nodes
  /// </summary>
  public class NodeImages
  {
    #region constructors

    /// <summary>
    /// Registers the snap-in icons with MMC.
    /// </summary>
    public static void Init(DWCoreSnapin snapin)
    {
      // Init must run exactly once before any SetIcon: a second run would throw ArgumentException
      // on the duplicate dictionary keys.
      BaseNode.DefaultResultPaneImages = new ImageList();
      m_snapin = snapin;

      // Folder takes two tree slots, its own image plus the opened image, so every later icon sits
      // one tree index further on.
      InsertIcon(snapin, Images.Folder);
      InsertIcon(snapin, Images.Server);
      InsertIcon(snapin, Images.DataSource);
      InsertIcon(snapin, Images.DataSources);

      InsertIcon(snapin, Images.Schedule);
      InsertIcon(snapin, Images.Schedules);

      InsertIcon(snapin, Images.Log);
      InsertIcon(snapin, Images.LogService);

      InsertIcon(snapin, Images.Logs);

      InsertIcon(snapin, Images.Filter);
      InsertIcon(snapin, Images.Filter2);
      InsertIcon(snapin, Images.Filters);

      InsertIcon(snapin, Images.Helpfile);
      InsertIcon(snapin, Images.HelpfileDisabled);
      InsertIcon(snapin, Images.Helpfiles);

      InsertIcon(snapin, Images.Jobs);

      InsertIcon(snapin, Images.Repository);
      InsertIcon(snapin, Images.RepositoryDefinition);
      InsertIcon(snapin, Images.RemotingServer);
      InsertIcon(snapin, Images.RepositoryMonitorAccount);
      InsertIcon(snapin, Images.Reporting);
      InsertIcon(snapin, Images.Settings);
    }

    #endregion

    #region public members

    public static void SetIcon(BaseNode node, Images icon)
    {
      // An icon that Init did not register is registered on its first use.
      if (!treeIndices.ContainsKey(icon))
      {
        InsertIcon(m_snapin, icon);
      }
      int treeIndex = treeIndices[icon];
      int paneIndex = paneIndices[icon];

      node.ClosedImageIndex = treeIndex;
      // Ordinary icons use the same image whether the node is open or closed.
      node.OpenImageIndex = treeIndex;
      node.SmallImageIndex = paneIndex;
      // Each icon has two result-pane entries, the small one first, so the large one is always at
      // paneIndex + 1.
      node.LargeImageIndex = paneIndex + 1;
    }

    public static void SetFolderIcon(BaseNode node)
    {
      int treeIndex = treeIndices[Images.Folder];
      int paneIndex = paneIndices[Images.Folder];

      node.ClosedImageIndex = treeIndex;
      // treeIndex + 1 is the FolderOpened image that InsertIcon adds right after Folder.
      node.OpenImageIndex = treeIndex + 1;
      node.SmallImageIndex = paneIndex;
      node.LargeImageIndex = paneIndex + 1;
    }

    #endregion

    #region private members

    /// <summary>
    /// Inserts the specified icon in the snap-in's tree and result pane image lists.
    /// </summary>
    /// <param name="snapin">The snap-in which is used to register icons with MMC.</param>
    /// <param name="icon">The icon to insert.</param>
    private static void InsertIcon(DWCoreSnapin snapin, Images icon)
    {
      // Add returns the new slot, e.g. Folder at 0, FolderOpened at 1 and Server at 2 if the list
      // starts empty.
      int treeIconIndex = snapin.Images.Add(ImageManager.Singleton.GetImage(icon));

      if (icon == Images.Folder)
      {
        // image for opened folders
        snapin.Images.Add(ImageManager.Singleton.GetImage(Images.FolderOpened));
      }

      treeIndices.Add(icon, treeIconIndex);

      int paneIconIndex = BaseNode.DefaultResultPaneImages.Add(ImageManager.Singleton.GetImage(icon));
      // Stored straight after the small image; SetIcon relies on this to find the large image at
      // paneIconIndex + 1.
      BaseNode.DefaultResultPaneImages.Add(ImageManager.Singleton.GetImage(icon, 2));

      paneIndices.Add(icon, paneIconIndex);
    }


    // the snap-in whose image lists hold the icons
    private static DWCoreSnapin m_snapin;

    // maps an icon to its internal image list index
    private static Dictionary<Images, int> treeIndices = new Dictionary<Images, int>();
    private static Dictionary<Images, int> paneIndices = new Dictionary<Images, int>();

    #endregion
  }
}
