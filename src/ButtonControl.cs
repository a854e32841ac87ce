/*
 * Marks the selected UI button by switching its child label to GameManager's second font on select
 * and back to the first font on deselect. Both references are filled from this object in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
public class ButtonControl : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    [SerializeField] Button _slcted;
    [SerializeField] Text _text;
    void Start()
    {
        _slcted = GetComponent<Button>();
        _text = GetComponentInChildren<Text>();
    }

    

    public void OnSelect(BaseEventData eventData)
    {
        
        _text.font = GameManager.Manager._fonts[1];
    }

    public void OnDeselect(BaseEventData eventData)
    {
       
        _text.font = GameManager.Manager._fonts[0];
    }
}
