/*
 * Sets this object's Text font to entry i of its font list; i must be a valid index.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FontChanger : MonoBehaviour
{
    [SerializeField] Font[] _fonts;
    Text text;
    void Start()
    {
        text = GetComponent<Text>();
    }

    public void ChangeFont(int i)
    {
        text.font = _fonts[i];
    }
}
