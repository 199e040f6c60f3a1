/*
 * A pickup whose use passes its itemID to ItemManager.ItemUse.
 */
using UnityEngine;

public class G2_ItemGoldUp : G2_ItemUse {

	public int itemID;

	public override void UseItem()
	{
		ItemManager.ItemUse (itemID);
	}
	
}
