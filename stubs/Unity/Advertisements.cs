// Stand-in of the ads service: initialised, it is ready; a rewarded video ends finished at once;
// the banner is shown and hidden. No ads are fetched or shown.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) { isInitialized = true; }

        public static bool IsReady() { return isInitialized; }

        public static void Show(string placementId, ShowOptions options) {
            Debug.Log("ad: " + placementId);
            options.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }

        internal static void Reset() {
            isInitialized = false;
            Banner.Hide();
        }

        public static class Banner {
            public static bool isShowing { get; private set; }

            public static void Show(string placementId) { isShowing = true; }

            public static void Hide() { isShowing = false; }
        }
    }
}
