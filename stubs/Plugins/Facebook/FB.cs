// Stand-in for the Facebook SDK for Unity (Facebook.Unity), written from src's caller
// (VALROVIA/FacebookSDKIntegration.cs). Nothing talks to a network.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// How many times ActivateApp was called.
        /// </summary>
        public static int ActivateAppCount { get; private set; }

        /// <summary>
        /// Marks the SDK initialized and calls onInitComplete at once. The game is never hidden,
        /// so onHideUnity is not called.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
            ActivateAppCount++;
        }
    }
}
