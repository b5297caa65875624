using System.Collections.Generic;

// The store's products, by their position in the store: four coin packs, then four gold packs.
public static class LoadIAP {
	public static List<int> IAPCoins = new List<int> { 1000, 3000, 7000, 15000, 20, 60, 140, 300 };
	public static List<int> IAPPackIcon = new List<int> { 1, 2, 3, 4, 1, 2, 3, 4 };
	public static List<string> IAPProducts_title = new List<string> {
		"Pile of coins", "Bag of coins", "Chest of coins", "Vault of coins",
		"Handful of gold", "Pouch of gold", "Sack of gold", "Crate of gold"
	};
}
