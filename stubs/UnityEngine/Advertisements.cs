// A stand-in for the Unity ad service: no ad network is here, so no ad is ever ready.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Says that an ad was asked for; none is ready.</summary>
        public static bool IsReady(string placementId)
        {
            Debug.Log("ad " + placementId + ": not ready");
            return false;
        }

        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback?.Invoke(ShowResult.Failed);
    }
}
