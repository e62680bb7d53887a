namespace TalraFen
{
	/// <summary>
	/// Progress of the content images download, reported after each image received.
	/// </summary>
	public class DownloadProgress
	{
		public DownloadProgress(int received, int total)
		{
			Received = received;
			Total = total;
		}

		public int Received { get; private set; }

		public int Total { get; private set; }
	}
}
