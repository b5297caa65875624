using UnityEngine;

// The "tienda" scene (the weapon shop) as its scene file would build it, and the prefabs that it and the
// "improveweapon" scene use: the upper menu with the money and gold counters, and the store window.
public static class ShopScene {
	public static void Register() {
		EngineHost.RegisterScene("tienda", Build);
		EngineHost.RegisterPrefab("Prefabs/UIUpperMenu", UpperMenu);
		EngineHost.RegisterPrefab("Prefabs/ui_iap", Store);
	}

	static void Build() {
		GameObject shopObject = new GameObject("WeaponShopControl");
		Transform s = shopObject.transform;
		WeaponShopControl shop = shopObject.AddComponent<WeaponShopControl>();
		shop.default_ease = iTween.EaseType.linear;
		shop.uiuppermenu_prefab = (GameObject)Resources.Load("Prefabs/UIUpperMenu");
		shop.ui_iap_prefab = (GameObject)Resources.Load("Prefabs/ui_iap");
		shop.arma_pos_ref = Child("arma_pos_ref", s).transform;
		shop.arma_pos_ref_Left = Child("arma_pos_ref_Left", s).transform;
		shop.arma_pos_ref_Left.position = new Vector3(-6, 0, 0);
		shop.arma_pos_ref_Right = Child("arma_pos_ref_Right", s).transform;
		shop.arma_pos_ref_Right.position = new Vector3(6, 0, 0);
		shop.fireexplosion_weaponpoint = Child("fireexplosion_weaponpoint", s).transform;
		shop.fireexplosion_consumiblepoint = Child("fireexplosion_consumiblepoint", s).transform;
		shop.ui_bg_metal = Child("ui_bg_metal", s);
		Button("btn_back", s, shopObject, "atras");

		shop.ui_select_category = Child("ui_select_category", s);
		Button("btn_primary", shop.ui_select_category.transform, shopObject, "select_primary");
		Button("btn_secondary", shop.ui_select_category.transform, shopObject, "select_secundary");
		Button("btn_consumables", shop.ui_select_category.transform, shopObject, "select_consumibles");

		shop.ui_weapon_description = Child("ui_weapon_description", s);
		Transform d = shop.ui_weapon_description.transform;
		shop.weapon_name = Text("weapon_name", d);
		shop.weapon_description = Text("weapon_description", d);
		shop.btn_next_weapon = Button("btn_next", d, shopObject, "show_next_weapon").gameObject;
		shop.btn_previous_weapon = Button("btn_previous", d, shopObject, "show_previous_weapon").gameObject;
		shop.btn_comprar = Button("btn_buy", d, shopObject, "purchase_weapon").gameObject;
		shop.buy_btn_text = Text("buy_text", shop.btn_comprar.transform);
		shop.weapon_money = Text("price", shop.btn_comprar.transform);
		shop.btn_money_icon = Child("money_icon", shop.btn_comprar.transform);
		shop.btn_gold_icon = Child("gold_icon", shop.btn_comprar.transform);
		shop.btn_seleccionar = Button("btn_select", d, shopObject, "select_weapon").gameObject;
		shop.estuseleccion = Child("selected", d);

		shop.ui_container_weapon_descrp = Child("weapon", d);
		Transform w = shop.ui_container_weapon_descrp.transform;
		shop.power_value = Text("power_value", w);
		shop.power_min = Text("power_min", w);
		shop.power_max = Text("power_max", w);
		shop.zoom_value = Text("zoom_value", w);
		shop.zoom_min = Text("zoom_min", w);
		shop.zoom_max = Text("zoom_max", w);
		shop.stability_value = Text("stability_value", w);
		shop.stability_min = Text("stability_min", w);
		shop.stability_max = Text("stability_max", w);
		shop.capacity_value = Text("capacity_value", w);
		shop.capacity_min = Text("capacity_min", w);
		shop.capacity_max = Text("capacity_max", w);
		shop.infrared_value = Text("infrared_value", w);
		shop.infrared_max = Text("infrared_max", w);
		shop.reload_time_value = Text("reload_time_value", w);
		shop.fire_rate_value = Text("fire_rate_value", w);
		shop.texto_change = Child("capacity_label", w).AddComponent<changeTextconditional>();
		shop.texto_change.texto_to_change = Text("capacity_label_text", shop.texto_change.transform);

		shop.ui_container_consumibles_descrp = Child("consumables", d);
		Transform c = shop.ui_container_consumibles_descrp.transform;
		shop.buy_btn_text2 = Text("buy_text", c);
		shop.weapon_money2 = Text("price", c);
		shop.btn_money_icon2 = Child("money_icon", c);
		shop.btn_gold_icon2 = Child("gold_icon", c);
		shop.weapon_description2 = Text("name", c);
		shop.consumibles_actual_value = Text("actual_value", c);
		shop.consumibles_description = Text("description", c);
		shop.consumible_icon_spankys = Child("icon_spankys", c);
		shop.consumible_icon_bullets = Child("icon_bullets", c);
		shop.consumible_icon_missiles = Child("icon_missiles", c);
		shop.consumible_icon_radar = Child("icon_radar", c);

		shop.ui_confirmar_compra = Child("ui_confirmar_compra", s);
		shop.ui_confirmar_compra_text = Text("question", shop.ui_confirmar_compra.transform);
		Button("btn_yes", shop.ui_confirmar_compra.transform, shopObject, "purchase_weapon_2");
		Button("btn_no", shop.ui_confirmar_compra.transform, shopObject, "close_purchase_question");
		shop.ui_confirmar_compra.SetActive(false);
	}

	internal static GameObject UpperMenu() {
		GameObject menu = new GameObject("UIUpperMenu");
		Text("money", menu.transform).gameObject.AddComponent<moneycontrol>();
		Text("gold", menu.transform).gameObject.AddComponent<goldcontrol>();
		return menu;
	}

	// The store window: the coin packs, then the gold packs, as LoadIAP lists them.
	internal static GameObject Store() {
		GameObject root = new GameObject("ui_iap");
		DHStorekit store = root.AddComponent<DHStorekit>();
		store.ui_coins = Child("coins", root.transform);
		store.ui_gold = Child("gold", root.transform);
		store.items = new DHStoreKit_Item[8];
		for (int i = 0; i < 8; i++) {
			bool gold = i >= 4;
			string id = (gold ? "gold_" : "coins_") + (i % 4 + 1);
			DHStoreKit_Item item = Child(id, (gold ? store.ui_gold : store.ui_coins).transform).AddComponent<DHStoreKit_Item>();
			store.items[i] = item;
			item.storekit = store;
			item.IAPProductsList_index = i;
			item.productidentifier = id;
			item.type_product = gold ? 1 : 2;
			item.pack_text = Text("title", item.transform);
			item.item_text = Text("amount", item.transform);
			item.icon_money = Child("money_icon", item.transform);
			item.icon_gold = Child("gold_icon", item.transform);
			item.packs_icons = new GameObject[5];
			for (int k = 0; k < 5; k++) {
				item.packs_icons[k] = Child("pack_icon" + (k + 1), item.transform);
				item.packs_icons[k].SetActive(false);
			}
			item.btn_buy = Button("btn_buy", item.transform, item.gameObject, "press_button").gameObject;
			item.button_text = Text("price", item.btn_buy.transform);
		}
		store.ui_purchasing_process = Child("ui_purchasing_process", root.transform);
		store.purchasing_text = Text("message", store.ui_purchasing_process.transform);
		Button("btn_ok", store.ui_purchasing_process.transform, root, "close_ui_purchasing_info");
		Button("btn_close", root.transform, root, "close_store");
		return root;
	}

	internal static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	internal static tk2dTextMesh Text(string name, Transform parent) {
		GameObject go = Child(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<tk2dTextMesh>();
	}

	internal static tk2dUIItem Button(string name, Transform parent, GameObject target, string message) {
		tk2dUIItem item = Child(name, parent).AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = message;
		return item;
	}
}
