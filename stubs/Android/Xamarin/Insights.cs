// Stand-in for Xamarin Insights (crash and usage reports): nothing is sent.
namespace Xamarin
{
    public static partial class Insights { }
}
