namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>How long the value of a project variable (ProjectVariable.Persistency) is kept.</summary>
	public enum PersistencyLevel
	{
		/// <summary>For one query.</summary>
		Query = 0,
		/// <summary>For the session.</summary>
		Session = 1
	}
}
