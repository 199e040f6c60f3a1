/*
 * Shows the _tutorial object through Dradetix_Popup once, when the component starts.
 */
using UnityEngine;

public class G2_PopUpManager : MonoBehaviour {

    public GameObject _tutorial;
    int Ontutorial;

	void Start () {
        Dradetix_Popup.instance.Show(_tutorial);
    }
}
