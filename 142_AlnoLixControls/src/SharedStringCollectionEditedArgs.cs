namespace AlnoLix.Controls
{
	/// <summary>
	/// Handler to receive notifications of edited language strings
	/// of a shared string collection.
	/// </summary>
	public delegate void SharedStringCollectionEditedHandler(object sender, 
		SharedStringCollectionEditedEventArgs e);
}
