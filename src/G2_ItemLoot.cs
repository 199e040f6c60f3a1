/*
 * When used, marks an attached Dradetix_ItemFlyEft as used, if there is one, and then applies the
 * item in itemID.
 */
using UnityEngine;

public class G2_ItemLoot : G2_ItemUse {

	public int itemID;

	public override void UseItem()
	{
		Dradetix_ItemFlyEft script = GetComponent<Dradetix_ItemFlyEft> ();

		if(script != null)
		{
			script._isUse = true;
		}

		ItemManager.ItemUse (itemID);
	}
	
}
