/*
 * Shows a value both as an Image fill amount and as text. Start takes the Image on this GameObject
 * and replaces any image set before.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Dradetix_ProgressBar : MonoBehaviour
{
    public Image progressImage;            // The image to turn to progress bar (set the type of the image as "Filled")

    public Text progressText;

    public float Value
    {
        get
        {
            if (progressImage != null)
            {
                return progressImage.fillAmount;
            }
            // With no image, the getter reports 0 even after a value was set.
            return 0f;
        }

        set
        {
            if (progressImage != null)
            {
                // Unity keeps fillAmount between 0 and 1, so a value of 50 shows a full bar while
                // the text reads 50.
                progressImage.fillAmount = value;
            }

            progressText.text = value.ToString();
        }
    }

    void Start()
    {
        progressImage = gameObject.GetComponent<Image>();
    }
    
    public void UpdateProgress()
    {
        Hashtable hash = new Hashtable();
        hash.Add("from", 0f);
        hash.Add("to", 100);
        hash.Add("time", 5f);
        hash.Add("onupdate", "TweenedSomeValue");
        hash.Add("onComplete", "OnFullProgress");
        hash.Add("onCompleteTarget", gameObject);
    }

    public void TweenedSomeValue(int val)
    {
        Value = val;
    }

    public void OnFullProgress()
    {
        Value = 0;
    }
}
