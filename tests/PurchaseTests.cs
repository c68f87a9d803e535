/*
 * Checks that purchase flags in PlayerPrefs are set only by ProcessPurchase with a known product
 * ID, and that each ID sets only its own flag.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : SceneTest {

	/// <summary>
	/// Builds the event args for a completed purchase of the given product.
	/// </summary>
	static PurchaseEventArgs Paid (string productId) {
		return new PurchaseEventArgs (new Product (productId));
	}

	[Fact]
	public void OnlyAPaidProductUnlocks () {
		Load ("MainMenu");
		// Starting either purchase here logs a failure and leaves both flags at 0.
		Run ("call IAPManager UnlockAll", "call IAPManager RemoveAds");
		Assert.Equal (0, PlayerPrefs.GetInt ("UnlockAll"));
		Assert.Equal (0, PlayerPrefs.GetInt ("RemoveAds"));
		Assert.Contains ("OnPurchaseFailed: FAIL. Product: 'com.example.racing.unlockall'", log.ToString ());

		var iap = Get<IAPManager> ("IAPManager");
		iap.ProcessPurchase (Paid ("com.example.racing.other"));
		Assert.Equal (0, PlayerPrefs.GetInt ("UnlockAll"));
		Assert.Equal (0, PlayerPrefs.GetInt ("RemoveAds"));
		iap.ProcessPurchase (Paid (IAPManager.PRODUCT_UNLOCK_ALL));
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockAll"));
		Assert.Equal (0, PlayerPrefs.GetInt ("RemoveAds"));
		iap.ProcessPurchase (Paid (IAPManager.PRODUCT_REMOVE_ADS));
		Assert.Equal (1, PlayerPrefs.GetInt ("RemoveAds"));
	}
}
