/*
 * On Awake, gives each G2_Exploration under the scene object "ExplorationContents" its child index
 * as _expID, so a child without the component still uses up an index.
 */
using UnityEngine;

public class G2_FacilitiesManager : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		GameObject explorationsContents = GameObject.Find("ExplorationContents");
		
		for(int i = 0; i < explorationsContents.transform.childCount; i++)
		{
			G2_Exploration expComponent = explorationsContents.transform.GetChild(i).GetComponent<G2_Exploration>();
			
			if(expComponent != null)
			{
				expComponent._expID = i;
			}
		}
	}

}
