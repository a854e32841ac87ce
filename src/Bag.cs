/*
 * Builds the inventory screen from GameManager's bag list. Refresh destroys the old slots, creates
 * one slot per bag entry, and fills each slot's TakeID and icon from the matching item prefab. Bag
 * entries are indices into GameManager's item list. A slot's position in _contents equals its bag
 * index, and FillInfo relies on that when a slot's TakeID reports its selection. After a refresh
 * the info panel shows the first entry, and it is hidden when the bag is empty.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Bag : MonoBehaviour
{
    public static Bag Instance;
    Item _itemCreator;
    public GameObject _handler;
    public GameObject _content;
    public GameObject _edit;
    [SerializeField] List<GameObject> _contents;
    public ScrollRect scrollView;
    [SerializeField] Button _firstButton;


    /// <summary>
    /// Keeps the first Bag as Instance; any later copy destroys its own object.
    /// </summary>
    void Awake()
	{
        if(Instance == null)
		{
            Instance = this;

		}
		else if(Instance != this)
		{
            Destroy(gameObject);
		}
	}
    
  
    void Gerate(int _num)
	{

        GameObject _itCont = Instantiate(_content);
        // Passing false keeps the prefab's local layout values under the new parent.
        _itCont.transform.SetParent(_handler.transform, false);
        Fill(_num, _itCont);
        _contents.Add(_itCont);
    }
    
    void Fill(int _num,GameObject item)
    {
       
        item.GetComponent<TakeID>().ItemID = GameManager.Manager._bag[_num];
        item.GetComponent<TakeID>().ContID = _num;
        item.GetComponent<Image>().sprite = GameManager.Manager._itens[item.GetComponent<TakeID>().ItemID].GetComponent<Item>()._icon;
        

    }


    public void Refresh()
    {


        // DestroyImmediate removes the old slots before the new ones are built in the same call.
        DestroyAll();

        if (GameManager.Manager._bag.Count > 0)
        {

            

            for (int i = 0; i < GameManager.Manager._bag.Count; i++)
            {
                Gerate(i);

            }
            _edit.SetActive(true);
            FillInfo(0);
            // Selecting the first slot also fires TakeID.OnSelect, which fills the panel for slot
            // 0 again.
            _contents[0].GetComponent<Button>().Select();
            
            

        }
        else
        {
            _edit.SetActive(false);
            
        }


    }

    public void DestroyAll()
    {

        if (_contents != null)
		{
            for (int i = 0; i < _contents.Count; i++)
            {
                DestroyImmediate(_contents[i]);
            }
            _contents.Clear();

        }
        

    }
    public void FillInfo(int _num)
    {
        // _num is a slot index and must be below the slot count; the panel's children are found by
        // name.
        _edit.transform.Find("ItemIcon").GetComponent<Image>().sprite = GameManager.Manager._itens[_contents[_num].GetComponent<TakeID>().ItemID].GetComponent<Item>()._infoIcon;
        _edit.transform.Find("ItemName").GetComponent<Text>().text = GameManager.Manager._itens[_contents[_num].GetComponent<TakeID>().ItemID].GetComponent<Item>()._name;
        _edit.transform.Find("Description").GetComponent<Text>().text = GameManager.Manager._itens[_contents[_num].GetComponent<TakeID>().ItemID].GetComponent<Item>()._info;
    }

}
