/*
 * Holds the icon, title, description and progress image references for one UI entry.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class Dradetix_Archivement : MonoBehaviour
{
	public Image	Icon;
	public Text		Title;
	public Text		Desc;
	public Image	ProgressGage;
}
