/*
 * Numbers each laboratory row by its child index under the object named LaboratoryContents,
 * writing that index into _LabID on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

//장비 부분
public class G2_LaboratoryManager : MonoBehaviour
{
    void Awake()
    {
        GameObject _content = GameObject.Find("LaboratoryContents");

        for (int i = 0; i < _content.transform.childCount; i++)
        {
            G2_Laboratory lab = _content.transform.GetChild(i).GetComponent<G2_Laboratory>();
            if (lab != null)
            {
                // Children without a G2_Laboratory still take an index, so a plain child at index
                // 0 makes the first lab's ID 1.
                lab._LabID = i;
            }
        }
    }
}
