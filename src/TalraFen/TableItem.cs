namespace TalraFen
{
	/// <summary>
	/// One row of the video gallery: Heading holds the YouTube video id, SubHeading its title.
	/// </summary>
	public class TableItem
	{
		public string Heading { get; set; }

		public string SubHeading { get; set; }
	}
}
