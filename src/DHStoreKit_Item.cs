/*
 * Holds the display and purchase data for one in-app product row and renders it in updateText from
 * its own fields and the LoadIAP tables indexed by IAPProductsList_index. Until storekit_loaded is
 * true, the buy button is hidden, the title comes from LoadIAP and the price shows a dash. Special
 * and double packs stop after the title, price and level labels. Other packs also show the coin
 * amount, a gold or money icon by type_product, a pack icon, a deal badge and a discount
 * percentage. press_button passes productidentifier to DHStorekit.buyproduct.
 */
using UnityEngine;

public class DHStoreKit_Item : MonoBehaviour
{
	public bool storekit_loaded;

	public string storekit_loaded_title;

	public string storekit_loaded_formattedPrice;

	public string storekit_price;

	public string storekit_moneda;

	public DHStorekit storekit;

	public int IAPProductsList_index;

	public string productidentifier;

	public int type_product;

	public tk2dTextMesh pack_text;

	public tk2dTextMesh button_text;

	public tk2dTextMesh item_text;

	public tk2dTextMesh level_text;

	public tk2dTextMesh level2_text;

	public GameObject icon_money;

	public GameObject icon_gold;

	public bool specialpack;

	public int special_pack_weapon_primary_id;

	public int special_pack_weapon_secundary_id;

	public int special_pack_weapon_level;

	public int special_pack_spankys;

	public int special_pack_hollowbullets;

	public int special_pack_rockets;

	public int special_pack_gold;

	public int special_pack_money;

	public bool doublepack;

	public GameObject[] packs_icons;

	public int isDeal;

	public GameObject dealicon;

	public int porcentaje;

	public GameObject porcentageobj;

	public tk2dTextMesh porcentaje_value;

	public GameObject btn_buy;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void updateText()
	{
		if (!this.storekit_loaded)
		{
			if (this.btn_buy)
			{
				this.btn_buy.SetActive(false);
			}
			this.storekit_loaded_title = LoadIAP.IAPProducts_title[this.IAPProductsList_index];
			this.storekit_loaded_formattedPrice = "-";
		}
		else if (this.btn_buy)
		{
			this.btn_buy.SetActive(true);
		}
		this.pack_text.text = this.storekit_loaded_title;
		this.pack_text.Commit();
		this.button_text.text = this.storekit_loaded_formattedPrice;
		this.button_text.Commit();
		// Level labels are filled only for special packs that have a nonzero weapon level and both
		// labels assigned.
		if (this.specialpack && this.level_text && this.level2_text && this.special_pack_weapon_level != 0)
		{
			this.level_text.text = LoadLanguage.gettext("LEVEL") + " " + this.special_pack_weapon_level;
			this.level2_text.text = LoadLanguage.gettext("LEVEL") + " " + this.special_pack_weapon_level;
			this.level_text.Commit();
			this.level2_text.Commit();
		}
		if (this.specialpack)
		{
			return;
		}
		if (this.doublepack)
		{
			return;
		}
		this.item_text.text = LoadIAP.IAPCoins[this.IAPProductsList_index] + string.Empty;
		this.item_text.Commit();
		int type_product = this.type_product;
		// A type_product of 1 shows the gold icon with text gradient 7, 2 shows the money icon
		// with gradient 0, and 3 hides both icons and the amount; any other value leaves them
		// untouched.
		if (type_product != 1)
		{
			if (type_product != 2)
			{
				if (type_product == 3)
				{
					this.icon_money.SetActive(false);
					this.icon_gold.SetActive(false);
					this.item_text.gameObject.SetActive(false);
				}
			}
			else
			{
				this.icon_money.SetActive(true);
				this.icon_gold.SetActive(false);
				this.item_text.textureGradient = 0;
				this.item_text.Commit();
			}
		}
		else
		{
			this.icon_money.SetActive(false);
			this.icon_gold.SetActive(true);
			this.item_text.textureGradient = 7;
			this.item_text.Commit();
		}
		// Pack icon values are 1-based and 0 means no icon: a value of 2 turns on packs_icons[1].
		int num = LoadIAP.IAPPackIcon[this.IAPProductsList_index];
		if (num > 0 && num < this.packs_icons.Length)
		{
			this.packs_icons[num - 1].SetActive(true);
		}
		// Only isDeal equal to 1 shows the badge. The badge and percentage objects are
		// null-checked, so rows without them still render.
		if (this.isDeal == 1)
		{
			if (this.dealicon)
			{
				this.dealicon.SetActive(true);
			}
		}
		else if (this.dealicon)
		{
			this.dealicon.SetActive(false);
		}
		if (this.porcentaje > 0)
		{
			if (this.porcentageobj)
			{
				this.porcentageobj.SetActive(true);
				this.porcentaje_value.text = this.porcentaje + "%";
				this.porcentaje_value.Commit();
			}
		}
		else if (this.porcentageobj)
		{
			this.porcentageobj.SetActive(false);
		}
	}

	/// <summary>
	/// Starts the purchase of this row's product through the assigned DHStorekit, so storekit must
	/// be set beforehand.
	/// </summary>
	private void press_button()
	{
		this.storekit.buyproduct(this.productidentifier);
	}
}
