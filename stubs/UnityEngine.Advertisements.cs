// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements): no ad is ever ready unless a
// test's own call readies one and says how it ends; showing it hands that result to the callback.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static readonly Dictionary<string, ShowResult> Ready = new Dictionary<string, ShowResult>();

        /// <summary>Test switch: the next ad of this placement is ready and ends with the result.</summary>
        public static void ReadyForTest(string placementId, ShowResult result) { Ready[placementId] = result; }
        internal static void Reset() { Ready.Clear(); }

        public static bool IsReady(string placementId) { return Ready.ContainsKey(placementId); }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = Ready.TryGetValue(placementId, out var r) ? r : ShowResult.Failed;
            Ready.Remove(placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}
