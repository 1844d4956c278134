using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message on screen: Show puts the text on the label and hides it again after the given
/// seconds.
/// </summary>
public class Toast : MonoBehaviour
{
    public static Toast current;
    public Text label;

    void Awake()
    {
        current = this;
    }

    public void Show(string text, float seconds)
    {
        label.text = text;
        label.gameObject.SetActive(true);
        Invoke("Hide", seconds);
    }

    void Hide()
    {
        label.gameObject.SetActive(false);
    }
}
