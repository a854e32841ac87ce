/*
 * Data for an inventory slot: the item index and the slot's position in Bag. Selecting the slot
 * refreshes Bag's info panel for that position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class TakeID : MonoBehaviour, ISelectHandler
{
    public int _itemId;
    public int _contId;

    public int ItemID { get => _itemId; set => _itemId = value; }
    public int ContID { get => _contId; set => _contId = value; }

    
    public void OnSelect(BaseEventData eventData)
    {
        Bag.Instance.FillInfo(_contId);
    }

}
