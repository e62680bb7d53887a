/*
 * Plain holder of the day, month, title and status strings for one row.
 */
namespace TalraFen
{
	public class ContentLoaderList
	{
		public string Day, Month, Title, Status;

		public ContentLoaderList(){}

	}
}
