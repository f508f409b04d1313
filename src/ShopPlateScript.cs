using UnityEngine;

/// <summary>
/// The shop, where coins buy guns. Each gun has an item child, such as PistolItem, with a Price
/// label; CloseBtn closes the shop.
/// </summary>
public class ShopPlateScript : MonoBehaviour {

	public int PistolPrice = 10;
	public int RiflePrice = 20;
	public int MashineGunPrice = 40;
	public int ChopperPrice = 60;

	void Start () {
		setItem("Pistol", PistolPrice);
		setItem("Rifle", RiflePrice);
		setItem("MashineGun", MashineGunPrice);
		setItem("Chopper", ChopperPrice);
		transform.FindChild("CloseBtn").GetComponent<MButton>().onClick = delegate(MButton a) {
			CloseShop();
		};
	}

	private void setItem(string gun, int price) {
		Transform item = transform.FindChild(gun + "Item");
		item.FindChild("Price").GetComponent<TextMesh>().text = price.ToString();
		item.GetComponent<MButton>().onClick = delegate(MButton a) {
			buy(gun, price);
		};
	}

	/// <summary>
	/// A gun not yet owned is bought when the money is enough; otherwise nothing changes. The gun
	/// buttons are refreshed so the gun shows and can be picked.
	/// </summary>
	private void buy(string gun, int price) {
		MoneyScript money = GameObject.Find("MoneyLabel").GetComponent<MoneyScript>();
		if (MApplication.instance.profile.GetGunInfo(gun) == 1 || money.moneyAmount < price)
			return;
		GameObject.Find("UpSnd").GetComponent<MSound>().play();
		money.moneyAmount -= price;
		MApplication.instance.profile.SetGunInfo(gun, 1);
		foreach (GunScript g in FindObjectsOfType<GunScript>()) {
			g.init();
		}
	}

	public void CloseShop() {
		gameObject.SetActive(false);
		GameObject.Find("AdvanceShop").GetComponent<AdvanceShopScript>().isOpened = false;
		MApplication.instance.pause = false;
	}
}
