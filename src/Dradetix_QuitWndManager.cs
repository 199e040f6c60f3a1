using UnityEngine;

public class Dradetix_QuitWndManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
	    {
            transform.gameObject.SetActive(false);
	    }
	}
}
