namespace AlnoLix.Tree
{
	/// <summary>Where the value of a project variable (ProjectVariable.Persistency) is kept.</summary>
	public enum EProjectVariablePersistency
	{
		/// <summary>Not persisted.</summary>
		None = 0,
		/// <summary>Persisted on the client.</summary>
		Client = 1
	}
}
