namespace AlnoLix.Controls
{
	using System.Windows.Forms;


	/// <summary>
	/// Handler to receive information about the language strings
	/// of a shared string collection.
	/// </summary>
	public delegate void SharedStringCollectionInfoHandler(
		object sender, 
		SharedStringCollectionInfoEventArgs e
		);
}
