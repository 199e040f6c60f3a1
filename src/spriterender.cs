using UnityEngine;

public class spriterender : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// Needs a SpriteRenderer on the same object. The sprite is chosen by a fixed resource
		// name.
		GetComponent<SpriteRenderer>().sprite = Dradetix_Resource.GetSprite("Planet_002");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
