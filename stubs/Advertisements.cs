// Stand-in for UnityEngine.Advertisements (rewarded video): no video can be served offline, so the
// callback gets Failed; only a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Failed;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Print("ad: Show " + placementId);
            showOptions.resultCallback(result);
        }
    }
}
