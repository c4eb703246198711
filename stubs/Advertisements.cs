// Stand-in for Unity Ads (UnityEngine.Advertisements): Show plays nothing and calls the result
// callback at once with Finished, or with the result a test sets.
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
        /// <summary>Test switch: the result the next ads answer.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("ad " + zoneId + ": " + Result);
            options?.resultCallback?.Invoke(Result);
        }
    }
}
