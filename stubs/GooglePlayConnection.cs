// Stand-in for the Google Play sign-in plugin (GooglePlayConnection): sign-in is a service that
// is not here, so Connect reports a failed connection unless a test's own call says it succeeds.
using System;

public class GooglePlayConnectionResult
{
    public bool IsSuccess { get; internal set; }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    private static bool _succeeds;

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    /// <summary>Test switch: the next connections succeed.</summary>
    public static void SucceedForTest(bool succeeds) { _succeeds = succeeds; }
    internal static void Reset() { _succeeds = false; ActionConnectionResultReceived = null; }

    public void Connect()
    {
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = _succeeds });
    }
}
