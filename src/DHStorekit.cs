using UnityEngine;

/// <summary>
/// The store window, a prefab that the shop and the improve screen open on the currency the player
/// lacks. Its products are DHStoreKit_Item entries, the coin packs under ui_coins and the gold packs under
/// ui_gold, each with its product identifier and its place in LoadIAP's tables. It buys through the
/// phone's billing service: a paid purchase adds the pack's coins or gold, marks the player as paying
/// ("usuarioPago") and logs it, also as a transaction of the player's report (SendHTTPGIF); an unpaid one
/// adds nothing. ui_purchasing_process tells how the purchase goes.
/// </summary>
public class DHStorekit : MonoBehaviour {
	public DHStoreKit_Item[] items;
	public GameObject ui_coins;
	public GameObject ui_gold;
	public GameObject ui_purchasing_process;
	public tk2dTextMesh purchasing_text;

	/// <summary>
	/// tipomoneda 2 opens on the gold packs, any other value on the coin packs; both screens pass no caller.
	/// </summary>
	public void pre_load_store(int tipomoneda, GameObject caller) {
		DeadHunter.is_ui_window_opened = true;
		ui_coins.SetActive(tipomoneda != 2);
		ui_gold.SetActive(tipomoneda == 2);
		ui_purchasing_process.SetActive(false);
		// A product the billing service does not sell keeps its price "-" and its buy button hidden.
		foreach (DHStoreKit_Item item in items) {
			item.storekit_loaded_formattedPrice = InAppBilling.getPrice(item.productidentifier);
			item.storekit_loaded = item.storekit_loaded_formattedPrice != null;
			item.storekit_loaded_title = LoadIAP.IAPProducts_title[item.IAPProductsList_index];
			item.updateText();
		}
	}

	public void buyproduct(string productIdentifier) {
		show_info("Purchasing...");
		InAppBilling.purchaseProduct(productIdentifier, purchase_answered);
	}

	void purchase_answered(string productIdentifier, bool paid) {
		if (!paid) {
			show_info("The purchase was not completed");
			return;
		}
		DHStoreKit_Item bought = null;
		foreach (DHStoreKit_Item item in items) {
			if (item.productidentifier == productIdentifier)
				bought = item;
		}
		// type_product 1 is a gold pack, 2 a coin pack; they count up on the counters, or are only saved in
		// a room, which shows no counter during play.
		int amount = LoadIAP.IAPCoins[bought.IAPProductsList_index];
		goldcontrol gold = FindObjectOfType<goldcontrol>();
		moneycontrol money = FindObjectOfType<moneycontrol>();
		if (bought.type_product == 1 && gold)
			gold.sumacoins(amount, false);
		else if (bought.type_product == 1)
			SaveLoadData.saveInt("gold", SaveLoadData.loadInt("gold", 0) + amount, false);
		else if (bought.type_product == 2 && money)
			money.sumacoins(amount, false);
		else if (bought.type_product == 2)
			SaveLoadData.saveInt("money", SaveLoadData.loadInt("money", 0) + amount, false);
		SaveLoadData.saveInt("usuarioPago", 1, false);
		int transactions = SaveLoadData.loadInt("transactions", 0) + 1;
		SaveLoadData.saveInt("transactions", transactions, false);
		SaveLoadData.saveString("transaction_" + transactions, productIdentifier, true);
		Metricas.flurry_logCompraTienda(productIdentifier);
		show_info("Thank you for your purchase!");
	}

	void show_info(string text) {
		purchasing_text.text = LoadLanguage.gettext(text);
		purchasing_text.Commit();
		ui_purchasing_process.SetActive(true);
	}

	void close_ui_purchasing_info() {
		ui_purchasing_process.SetActive(false);
	}

	void close_store() {
		DeadHunter.is_ui_window_opened = false;
		Destroy(gameObject);
	}
}
