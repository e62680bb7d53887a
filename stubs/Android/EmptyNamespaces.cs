// Stand-in for libraries whose namespaces the app's files import and never use: the namespaces, each with an internal marker.
// (A namespace with no type does not cross from this assembly to the app.)
namespace Android.Gms.Location { internal static class NamespaceMarker { } }
namespace Com.Example.PullToRefresh { internal static class NamespaceMarker { } }
namespace Com.Github.Johnpersano.Supertoasts { internal static class NamespaceMarker { } }
namespace Com.Google.Android.Gms.Maps { internal static class NamespaceMarker { } }
namespace Com.Google.Android.Gms.Maps.Model { internal static class NamespaceMarker { } }
namespace Com.Nostra13.Universalimageloader.Core { internal static class NamespaceMarker { } }
namespace Com.Pull.To.Refresh { internal static class NamespaceMarker { } }
namespace MobisiteAPI { internal static class NamespaceMarker { } }
namespace OsmDroid.Views { internal static class NamespaceMarker { } }
namespace PullToRefreshLibrary { internal static class NamespaceMarker { } }
namespace quasalio.Data { internal static class NamespaceMarker { } }
namespace Xamarin.Facebook { internal static class NamespaceMarker { } }
namespace Xamarin.Facebook.Login { internal static class NamespaceMarker { } }
namespace Xamarin.Facebook.Login.Widget { internal static class NamespaceMarker { } }
namespace Xamarin.Facebook.Share { internal static class NamespaceMarker { } }
namespace Xamarin.Facebook.Share.Model { internal static class NamespaceMarker { } }
namespace Xamarin.Facebook.Share.Widget { internal static class NamespaceMarker { } }
