/*
 * Stores this changer's id and the current pointer through SceneControl, then loads the scene
 * named by _place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Changer : MonoBehaviour
{
    [SerializeField] string _place;
    [SerializeField] int _id;
    public void ChangeP()
	{

		SceneControl.Control.GetID(_id);
		SceneControl.Control.GetPointer();
        SceneTransitionManager.LoadScene(_place);
    }
}
