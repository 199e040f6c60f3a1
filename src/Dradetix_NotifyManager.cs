/*
 * Shows an icon and a text, then hides both after a delay. AddTextLine gets the sprite by name
 * from Dradetix_Resource, shows both objects and restarts the hide coroutine. A newer notice
 * therefore cancels the older timer and gets its full time. Awake publishes the instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Notice line: shows an icon and a text, and hides them after the given seconds.
/// </summary>
public class Dradetix_NotifyManager : MonoBehaviour
{
    public static Dradetix_NotifyManager instance;

    public Image _icon;
    public Text _text;

    Coroutine _hide;

    void Awake()
    {
        instance = this;
    }

    public void AddTextLine(string icon, string text, int seconds, bool option)
    {
        _icon.sprite = Dradetix_Resource.GetSprite(icon);
        _text.text = text;
        _icon.gameObject.SetActive(true);
        _text.gameObject.SetActive(true);

        if (_hide != null)
        {
            StopCoroutine(_hide);
        }
        _hide = StartCoroutine(Hide(seconds));
    }

    IEnumerator Hide(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        _icon.gameObject.SetActive(false);
        _text.gameObject.SetActive(false);
    }
}
