namespace TalraFen
{
	/// <summary>
	/// A module picture: the file name on the device and the server folder it is downloaded from
	/// (SITE_ADDRESS + ImagePath + ImageName).
	/// </summary>
	public class ImageInfo
	{
		public string ImageName { get; set; }

		public string ImagePath { get; set; }
	}
}
