/*
 * A pickable item in a scene. It removes itself on load if its id is already in the bag, and it
 * can be picked only from day _dayPick on. When the player enters, its info panel shows through
 * SceneControl if it is pickable; leaving hides the panel, and a bird entering knocks the item
 * back.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	[SerializeField] int _id;
    [SerializeField] int _dayPick;
    public Sprite _icon;
    public Sprite _infoIcon;
  
    public string _name;
    public string _info;
    bool _canPick;
    float _t;
    bool _sound;
    void Awake()
    {
        if (GameManager.Manager._bag != null)
		{
			if (GameManager.Manager._bag.Contains(_id))
			{
                Destroy(gameObject, 0);
                return;
            }
        }
        if (GameManager.Manager._day >= _dayPick)
        {

            _canPick = true;
        }
        
    }
    public int ID
	{
		get{return _id;}
		set{_id=value;}
	}
 
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (_canPick == true)
            {
                SceneControl.Control.ItemInfo(_infoIcon, _name, _info);
            }
        }
        if (other.CompareTag("Bird"))
        {
            // Applies an impulse of 3 along world -Z.
            gameObject.transform.GetComponent<Rigidbody>().AddForce(-Vector3.forward * 3, ForceMode.Impulse);
        }
    }



    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            SceneControl.Control.DesativeInfo();
        }
    }
}
