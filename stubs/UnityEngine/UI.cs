// Stand-in for Unity's uGUI components and for the ad service, which shows nothing.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Scrollbar : Behaviour
	{
		public float value, size = 1f;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
	}
}
