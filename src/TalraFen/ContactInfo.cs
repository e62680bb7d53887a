namespace TalraFen
{
	/// <summary>
	/// One entry of the contact page's phones or e-mails: PhoneMail holds the number or the address.
	/// </summary>
	public class ContactInfo
	{
		public string Name { get; set; }

		public string PhoneMail { get; set; }
	}
}
