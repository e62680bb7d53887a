/*
 * Lists the actions that can be waiting to run: nothing, posting a photo or posting a status
 * update. NONE is the enum's default value.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using Xamarin.Facebook;
using Xamarin.Facebook.Login.Widget;
using Xamarin.Facebook.Login;
using Android.Content.PM;
using Xamarin.Facebook.Share.Model;
using Org.Json;
using Xamarin.Facebook.Share.Widget;
using Android.Hardware.Camera2;

namespace TalraFen
{
    public enum PendingAction
    {
        NONE,
        POST_PHOTO,
        POST_STATUS_UPDATE
    }

}
