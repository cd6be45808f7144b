using UnityEngine;

namespace NativeDialogModes {
    /// <summary>
    /// How Facebook dialogs are presented to the user.
    /// </summary>
    public enum eModes {
        // open the fb webview dialogs in a WebView
        WEBVIEW_DIALOG_MODE,
        // open the fb webview dialogs, by switching to external app
        FAST_APP_SWITCH_SHARE_DIALOG,
    }
}
