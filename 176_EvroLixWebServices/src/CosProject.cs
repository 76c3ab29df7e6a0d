using System;
using System.Collections.Generic;

/// <summary>
/// Represents the serializable javascript object _COS_Project. We use
/// this to serialize data from the backend and create a JS object
/// that Ext.JS can use to create a store.
/// </summary>
public class CosProject : IComparable<CosProject>
{
	private readonly string m_strName;
	private readonly Guid m_guidID;
	/// <summary>
	/// The catalog list is created once and exposed by reference; callers fill it in place.
	/// </summary>
	private readonly List<CosReportCatalog> m_lstCosReportCatalogs = new List<CosReportCatalog>();

	/// <summary>
	/// Initializes a new CosProject using the family of parameters.
	/// </summary>
	/// <param name="name">name of the project (maps to Text, ID in the javascript store).</param>
	/// <param name="id">ID of the project.</param>
	/// <param name="projectLanguages">Languages of the project.</param>
	public CosProject(string name, Guid id, List<CosProjectLanguage> projectLanguages)
	{
		m_strName = name;
		m_guidID = id;
		// The language list is stored as given, not copied, so later changes by the caller show
		// through.
		CosProjectLanguages = projectLanguages;
	}

	/// <summary>
	/// Gets the name of the project.
	/// </summary>
	public string Name
	{
		get { return m_strName; }
	}

	/// <summary>
	/// Gets the ID of the project.
	/// </summary>
	public Guid Guid
	{
		get { return m_guidID; }
	}

	/// <summary>
	/// Gets the list of CosReportCatalogs.
	/// </summary>
	public List<CosReportCatalog> CosReportCatalogs
	{
		get { return m_lstCosReportCatalogs; }
	}

	/// <summary>
	/// Gets the list of CosProjectLanguages.
	/// </summary>
	public List<CosProjectLanguage> CosProjectLanguages { get; private set; }

	/// <summary>
	/// Compares projects by their names, ignoring case.
	/// </summary>
	/// <param name="other">other CosProject.</param>
	/// <returns>Less than zero, zero or greater than zero.</returns>
	public int CompareTo(CosProject other)
	{
		// A null other throws here; two names differing only in case compare as equal and sort
		// adjacently.
		return String.Compare(m_strName, other.Name, true);
	}
}
