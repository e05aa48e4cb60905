// Stand-in for the app store's in-app purchases: it answers unpaid, so no purchase is ever made; only a test may make it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
	public static class AppStore
	{
		// The product that unlocks the full game (MetaMapManager.OnRestorePurchases looks for it).
		public const string FullGame = "BuyFullGame";

		// Tests only: the store answers as if the full game were paid for.
		public static bool AnswersPaid;

		// Answers like MetaMapManager.OnGameBought.
		public static void Buy(Action<bool> done)
		{
			if (!AnswersPaid)
			{
				Debug.Log("App store: no purchase made (stand-in store)");
			}
			done(AnswersPaid);
		}

		// Answers like MetaMapManager.OnRestorePurchases.
		public static void Restore(Action<bool, HashSet<string>> done)
		{
			if (!AnswersPaid)
			{
				Debug.Log("App store: nothing to restore (stand-in store)");
			}
			done(AnswersPaid, Products());
		}

		static HashSet<string> Products()
		{
			return AnswersPaid ? new HashSet<string> { FullGame } : new HashSet<string>();
		}
	}
}
