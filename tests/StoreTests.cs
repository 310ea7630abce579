/*
 * Taps skip packs in the store, with the stubbed IAP set to succeed, fail or have no billing. A
 * result alert blocks further taps until theGUI is tapped.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play {
	const string ToStore = ToMenu + "tap storeCol;wait 2;";

	[Fact]
	public void UnpaidPacksFailContinueClosesTheAlertAndTheMenuLeaves () {
		Run(ToStore + "show;tap _3Skip;wait 0.5");
		Assert.Contains("_skipsLeftIndicator: 3 skips left", Out);
		Assert.Contains("purchase request: 3skips", Out);
		Assert.Equal("Purchase Failed", Alert);
		Assert.Equal("Continue", Get<TextMesh>("guiTC").text);
		More("tap _10Skip;wait 0.5");
		// While the failure alert is up, no second purchase request goes out.
		Assert.DoesNotContain("10skips", Out);
		More("tap theGUI;wait 0.5");
		Assert.Null(Alert);
		More("tap _10Skip;wait 0.5");
		Assert.Contains("purchase request: 10skips", Out);
		Assert.Equal("Purchase Failed", Alert);
		More("tap theGUI;wait 0.5;tap _menu;wait 2");
		// Failed purchases leave the starting three skips.
		Assert.Equal(3, PlayerPrefs.GetInt("Skips"));
		Assert.EndsWith("load MainMenu\n", Out);
	}

	[Fact]
	public void APaidPackAddsItsSkipsAndIsConsumed () {
		IAP.paid = true;
		Run(ToStore + "tap _20Skip;wait 0.5;show");
		// A paid 20-pack added to the starting 3 gives 23.
		Assert.Equal(23, PlayerPrefs.GetInt("Skips"));
		Assert.Contains("_skipsLeftIndicator: 23 skips left", Out);
		Assert.Equal("Purchase Successful", Alert);
		Assert.Contains("consume 20skips", Out);
	}

	[Fact]
	public void WithoutBillingAPackIsUnavailable () {
		IAP.billingSupported = false;
		Run(ToStore + "tap _3Skip;wait 0.5");
		// Without billing, no request is sent at all.
		Assert.Equal("purchase unavailable", Alert);
		Assert.DoesNotContain("purchase request", Out);
	}
}
