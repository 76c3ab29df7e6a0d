namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// The collections of the OLAP model's objects, each keyed by index and by unique name.
	/// </summary>
	public interface ICubes : IOlapObjects<ICube> { }
	public interface IDimensions : IOlapObjects<IDimension> { }
	public interface IHierarchies : IOlapObjects<IHierarchy> { }
	public interface IHierarchyFolders : IOlapObjects<IHierarchyFolder> { }
	public interface ILevels : IOlapObjects<ILevel> { }
	public interface IMemberProperties : IOlapObjects<IMemberProperty> { }
	public interface ISets : IOlapObjects<ISet> { }
	public interface IKpis : IOlapObjects<IKpi> { }
	public interface IKpiFolders : IOlapObjects<IKpiFolder> { }
}
