/*
 * Opens a door when Verify receives the item number it needs. It also opens straight away if an
 * earlier door with a number at least this high was already opened, as tracked in
 * GameManager._doorVerify. Once open, it ignores further calls. While the player stands in the
 * trigger, one of two icons shows whether the last attempt failed.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    [SerializeField] int _needItem;
    [SerializeField] GameObject[] _icon;
    bool _opend;
    bool _lock;
    bool _areOpen;
    // Start is called before the first frame update
    void Start()
    {
        if(_needItem <= GameManager.Manager._doorVerify)
		{
            _opend = true;
		}
        _icon[0].SetActive(false);
        _icon[1].SetActive(false);
    }

    public void Verify(int _num)
    {
        if (_areOpen == false)
        {
            if (_num == _needItem || _opend == true)
            {


                _lock = false;
                // Turns the door 90 degrees about its local Y axis only once, since _areOpen
                // blocks repeats.
                transform.Rotate(0, 90, 0, Space.Self);
                _areOpen = true;
                // Example: with _doorVerify 1, _item 2 and a door needing 2, _doorVerify rises to
                // 2, so doors needing 1 or 2 start unlocked on later loads.
                if (GameManager.Manager._item>GameManager.Manager._doorVerify && GameManager.Manager._item == _needItem)
                {
                    GameManager.Manager._doorVerify = GameManager.Manager._item;
                }
                if(_needItem == 1 && GameManager.Manager._questNum == 1)
				{
					GameManager.Manager.UpdateQuest(1);
				}
            }
            else
            {
                
                _lock = true;
                // Failing door 1 at quest 0 advances the quest, just as opening it at quest 1
                // does.
                if(_needItem==1 && GameManager.Manager._questNum == 0)
                {
                    GameManager.Manager.UpdateQuest(1);
                }
            }
        }
    }

	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (_lock == true)
			{

				_icon[0].SetActive(false);
                _icon[1].SetActive(true);

			}
			else
			{
                _icon[0].SetActive(true);
                _icon[1].SetActive(false);
            }
            
           
        }

	}
	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
            _icon[0].SetActive(false);
            _icon[1].SetActive(false);
        }
	}
}
