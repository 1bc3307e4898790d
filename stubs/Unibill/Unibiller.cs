// Stand-in for the Unibill billing plug-in and the phone's store (not the real ones). It reads the
// app's inventory from Resources/unibillInventory.txt (one item id a line), as the plug-in reads its
// own. The store answers unpaid: a purchase fails and a restore finds nothing. Only a test's own
// call to AnswerPaidForTests makes it answer paid.
using System;
using System.Collections.Generic;
using System.IO;

namespace Unibill {
	public class PurchasableItem {
		public PurchasableItem(string id) {
			Id = id;
		}

		public string Id { get; private set; }
	}

	public class PurchaseEvent {
		public PurchaseEvent(PurchasableItem item) {
			PurchasedItem = item;
		}

		public PurchasableItem PurchasedItem { get; private set; }
	}

	public static class Unibiller {
		private static bool s_paid;
		private static readonly List<PurchasableItem> s_owned = new List<PurchasableItem>();
		private static readonly List<string> s_errors = new List<string>();

		public static event Action<bool> onBillerReady;
		public static event Action<PurchasableItem> onPurchaseCancelled;
		public static event Action<PurchasableItem> onPurchaseFailed;
		public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
		public static event Action<PurchasableItem> onPurchaseRefunded;
		public static event Action<bool> onTransactionsRestored;

		public static bool Initialised { get; private set; }

		public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

		public static string[] Errors {
			get { return s_errors.ToArray(); }
		}

		/// <summary>
		/// Not a member of the plug-in: only a test calls it, to make the store answer paid, with
		/// nothing owned yet.
		/// </summary>
		public static void AnswerPaidForTests(bool paid) {
			s_paid = paid;
			s_owned.Clear();
		}

		public static void Initialise() {
			List<PurchasableItem> items = new List<PurchasableItem>();
			foreach (string id in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "unibillInventory.txt"))) {
				if (id.Trim().Length > 0) {
					items.Add(new PurchasableItem(id.Trim()));
				}
			}
			AllPurchasableItems = items.ToArray();
			Initialised = true;
			if (onBillerReady != null) {
				onBillerReady(true);
			}
		}

		public static PurchasableItem GetPurchasableItemById(string id) {
			return Array.Find(AllPurchasableItems, item => item.Id == id);
		}

		public static void initiatePurchase(string id) {
			PurchasableItem item = GetPurchasableItemById(id);
			if (s_paid) {
				s_owned.Add(item);
				onPurchaseCompleteEvent(new PurchaseEvent(item));
			} else {
				s_errors.Add("BILLING_UNAVAILABLE");
				onPurchaseFailed(item);
			}
		}

		/// <summary>
		/// Reports each owned item as a completed purchase, then the end of the restore.
		/// </summary>
		public static void restoreTransactions() {
			foreach (PurchasableItem item in s_owned) {
				onPurchaseCompleteEvent(new PurchaseEvent(item));
			}
			onTransactionsRestored(true);
		}
	}
}
