// Stand-in for Facebook's profile picture (graph.facebook.com/{id}/picture), which the app saves after a Facebook
// login: the picture is Facebook's, so every user's is the same blank placeholder, FacebookPicture.png. Nothing else
// of Facebook's Graph API.
namespace Server;

static class FacebookPicture
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/{id}/picture", (string id) => Results.File(Path.Combine(AppContext.BaseDirectory, "FacebookPicture.png"), "image/png"))
            .RequireHost("graph.facebook.com");
    }
}
