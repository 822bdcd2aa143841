// Stand-in for the app store's billing, which can't be reached here: every purchase answers unpaid.
// Only a test's own call may set `paid`.
namespace UnityEngine.Purchasing
{
	public static class Store
	{
		public static bool paid;

		public static void Purchase(string productId, System.Action onPaid)
		{
			if (paid) onPaid();
			else Debug.Log("Purchase of " + productId + ": not paid (store stand-in)");
		}
	}
}
