/*
 * Drives PurchaseManager with the store's answer set through Unibiller.AnswerPaidForTests, which
 * App.Start sets back to unpaid. Buy clears s_result to null and then records the callback's
 * success flag in it. A callback that never runs therefore fails both Assert.True and
 * Assert.False. Each test lets 3.5 s of app time pass before buying, and alerts are read after a
 * zero-length wait.
 */
using Unibill;
using Xunit;

namespace CardioTracker.Tests {
	public class PurchaseTests {
		private static bool? s_result;

		private static void Buy(string id) {
			s_result = null;
			PurchaseManager.PurchaseItem(id, 1, (purchaseID, quantity, transaction, success) => s_result = success);
		}

		[Fact]
		public void UnpaidStoreRefusesAndTheAdsStay() {
			App.Start();
			App.Do("wait 3.5");
			Buy(GameGlobal.REMOVE_ADS_ID);
			// The check straight after Buy expects the callback to have run within PurchaseItem.
			Assert.False(s_result);
			Assert.Contains("AlertBox/Title = Purchase Failed", App.Do("wait 0"));
			Assert.DoesNotContain("AlertBox", App.Do("tap AlertBox ButtonPressed 0"));

			// An unknown id fails without showing an alert.
			Buy("no_such_item");
			Assert.False(s_result);
			Assert.DoesNotContain("AlertBox", App.Do("wait 0"));

			// A restore with nothing paid shows an alert and leaves the ads on.
			PurchaseManager.RestorePurchases();
			Assert.Contains("AlertBox/Title = Unable to Restore", App.Do("wait 0"));
			Assert.True(GameGlobal.hasAds);
		}

		[Fact]
		public void PurchasesStillReachTheStoreAfterPauseAndResume() {
			App.Start();
			App.Do("wait 3.5", "pause", "resume");
			Buy(GameGlobal.REMOVE_ADS_ID);
			Assert.False(s_result);
			// Pausing and resuming must not leave purchases turned off.
			Assert.DoesNotContain("Purchases disabled", App.Log.ToString());
			Assert.Contains("AlertBox/Title = Purchase Failed", App.Do("wait 0"));
		}

		[Fact]
		public void RestoredRemoveAdsItemEndsTheFreeLimits() {
			string dir = System.IO.Directory.CreateTempSubdirectory().FullName;
			App.Start(dir);
			App.Do("wait 3.5");
			Unibiller.AnswerPaidForTests(true);
			Buy(GameGlobal.REMOVE_ADS_ID);
			Assert.True(s_result);
			Assert.Contains("AlertBox/Title = Purchase Completed", App.Do("wait 0"));
			App.Do("tap AlertBox ButtonPressed 0");

			PurchaseManager.RestorePurchases();
			// The restore reports the one paid item and turns the ads off.
			Assert.Contains("1 items have been successfully restored.", App.Do("wait 0"));
			Assert.False(GameGlobal.hasAds);

			// Five routines are refused in the free version, as HomeTests shows. Reaching the
			// create screen after a restart on the same folder therefore shows the limits stay
			// lifted.
			App.Start(dir);
			SavedWorkouts.AddRoutine(new Routine("Extra"));
			string screen = App.Do("tap m_homeScreenPanel ShowRoutineList", "tap m_homeScreenPanel AddButtonClicked");
			Assert.Contains("m_title = Create New Routine", screen);
		}
	}
}
