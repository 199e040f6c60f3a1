using UnityEngine;

public class Dradetix_QuitWndManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
	    {
            // The script stays disabled, so reactivating the object alone won't bring back the
            // Escape check.
            transform.gameObject.SetActive(false);
            this.enabled = false;
	    }
	}
}
