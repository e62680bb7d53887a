/*
 * Holds an Insights API key constant, and its constructor does nothing.
 */
using Xamarin;

namespace TalraFen
{
	class XamarinInsights
	{
		public const string ApiKey = "YOUR_INSIGHTS_API_KEY";

		public XamarinInsights()
		{
		}
	}
}
