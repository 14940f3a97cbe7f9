// Stand-in for the Unity engine, host addition (HOST1): lets the host program see whether a WWW
// request is still on its way, so it reports after the replies have arrived.
namespace UnityEngine
{
    public static class PlayerExtra
    {
        public static bool AnyWWWPending => WWW.AnyPending;
    }
}
