// Stand-in for the Android device and host process: the main thread's queue, the activity stack and what the
// screen shows beside the activities (dialogs, popups, toasts, notifications, intents handed to other apps).
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public static partial class Host
    {
        /// <summary>Settings given by the launcher and the tests (location fix, geocoder answers, Facebook user...).</summary>
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>Activities from the bottom of the back stack to the top.</summary>
        public static readonly List<Android.App.Activity> Stack = new List<Android.App.Activity>();
        /// <summary>Open dialogs and popups, each drawn by its Describe.</summary>
        public static readonly List<IScreenPart> Overlays = new List<IScreenPart>();
        public static readonly List<string> Toasts = new List<string>();
        /// <summary>Intents handed to other apps (calls, SMS, e-mail, browser, share), as text.</summary>
        public static readonly List<string> ExternalIntents = new List<string>();
    }

    /// <summary>A part of the screen that can draw itself as text (a view tree, a dialog, a popup).</summary>
    public interface IScreenPart
    {
        void Describe(System.Text.StringBuilder sb, int depth);
        /// <summary>Presses the button or list entry with this text; false when there is none.</summary>
        bool Press(string text) => false;
        /// <summary>The custom view shown in it, or null.</summary>
        Android.Views.View Content => null;
    }
}
