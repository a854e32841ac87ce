/*
 * Shows a label in the braile font by default and switches it to the normal font while the pointer
 * is over it, logging each switch to the console.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ChangeFontOnMouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] Font braile;
    [SerializeField] Font normal;
    [SerializeField] Text text;
    // Start is called before the first frame update
    void Start()
    {
        text.font = braile;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        text.font = normal;
        print("normal");
    }
 
    public void OnPointerExit(PointerEventData eventData)
    {
        text.font = braile;
        print("braile");
    }
}
