/*
 * Set fills one result row with a sprite, a label and an amount. While the row is enabled, the
 * close event sends it back to the "ExplorationResult" pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class G2_ExplorationResult : MonoBehaviour {

	public Image 		_icon;
	public Text			_text;
	public Text 		_Amount_text;

	public void Set (string iconName , string text , int amount) {

		_icon.sprite = Dradetix_Resource.GetSprite (iconName);
		_text.text   = text;
		_Amount_text.text = amount.ToString ();
	}
	
	/// <summary>
	/// Rows sitting in the pool stay unsubscribed, so only rows on screen react to Close.
	/// </summary>
	void OnEnable() {
		EventManager.OnExpResultColse += ReturnToPool;
	}
	void OnDisable() {
		EventManager.OnExpResultColse -= ReturnToPool;
	}
	void ReturnToPool()
	{
		Singleton<ObjectPool>.Instance.PushToPool("ExplorationResult" , gameObject);
	}
}
