// Stand-in for the app store's billing service (UnityEngine.Purchasing), which is not rebuilt:
// every purchase comes back unpaid; only a test's own call may make purchases pay.
using System;

namespace UnityEngine.Purchasing
{
	public static class Store
	{
		static bool pays;

		/// <summary>For tests only: whether purchases come back paid.</summary>
		public static void PayForTests(bool pay) => pays = pay;

		/// <summary>Buys the product and reports it with whether it was paid.</summary>
		public static void Purchase(string productId, Action<string, bool> onDone) => onDone(productId, pays);
	}
}
