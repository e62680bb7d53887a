// Stand-in for the device's gallery and camera apps: they answer a request for a result with the picture a setting names.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;

namespace Android.Runtime
{
    public static partial class Host
    {
        /// <summary>
        /// Answers an intent for a result handed to another app: the gallery (GET_CONTENT or PICK of images) returns the
        /// picture of the setting gallery.pick as a media content URI, the camera (IMAGE_CAPTURE) writes the picture of
        /// camera.pick to its output file. A chooser goes to the first of its intents that a setting answers. With no
        /// such setting (or no such file) nothing answers, as when the user stays in the other app.
        /// </summary>
        static void AnswerForResult(Activity from, Intent intent, int requestCode)
        {
            var choices = intent.Action != Intent.ActionChooser ? new[] { intent }
                : new[] { intent.GetParcelableExtra(Intent.ExtraIntent) as Intent }.Concat((intent.Extras.Values.GetValueOrDefault(Intent.ExtraInitialIntents) as IParcelable[] ?? new IParcelable[0]).OfType<Intent>());
            foreach (var choice in choices.Where(c => c != null))
            {
                bool gallery = (choice.Action == Intent.ActionGetContent || choice.Action == Intent.ActionPick) && (choice.Type ?? "image/").StartsWith("image/");
                string key = gallery ? "gallery.pick" : choice.Action == MediaStore.ActionImageCapture ? "camera.pick" : null;
                if (key == null || !Settings.TryGetValue(key, out var picture) || !File.Exists(picture)) continue;
                Intent data = null;
                if (gallery)
                {
                    var values = new ContentValues();
                    values.Put(MediaStore.Images.Media.InterfaceConsts.Data, Path.GetFullPath(picture));
                    data = new Intent().SetData(from.ContentResolver.Insert(MediaStore.Images.Media.ExternalContentUri, values));
                }
                else if (choice.GetParcelableExtra(MediaStore.ExtraOutput) is Android.Net.Uri output)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(output.Path));
                    File.Copy(picture, output.Path, true);
                }
                // The other app covered the activity; it comes back with the result.
                Stop(from);
                from.pendingResults.Add(() => from.PerformActivityResult(requestCode, Result.Ok, data));
                Resume(from);
                return;
            }
        }
    }
}
