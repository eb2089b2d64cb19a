using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the locked stages through the store's billing service. A paid stage is saved as
/// "stageN" = 1 and the menu is told to offer it.
/// </summary>
public class ProductPurchaseManager : MonoBehaviour {

	public static ProductPurchaseManager instance;

	void Awake () {
		instance = this;
	}

	public void BuyStage2 () { BuyStage (2); }
	public void BuyStage3 () { BuyStage (3); }
	public void BuyStage4 () { BuyStage (4); }
	public void BuyStage5 () { BuyStage (5); }
	public void BuyStage6 () { BuyStage (6); }
	public void BuyStage7 () { BuyStage (7); }
	public void BuyStage8 () { BuyStage (8); }
	public void BuyStage9 () { BuyStage (9); }
	public void BuyStage10 () { BuyStage (10); }

	void BuyStage (int stage) {
		Store.Purchase ("stage" + stage, OnPurchased);
	}

	void OnPurchased (string product, bool paid) {
		if (paid) {
			PlayerPrefs.SetInt (product, 1);
			MenuController.unlockedAScene = true;
		} else {
			print ("Purchase of " + product + " was not paid");
		}
	}
}
