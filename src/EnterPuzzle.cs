/*
 * On a Use press inside the trigger, recomputes the quest from the bag if the quest equals _id. It
 * then shows the puzzle and sets the time scale to 0 until the puzzle's Close restores it.
 */
using UnityEngine;

public class EnterPuzzle : MonoBehaviour
{
    [SerializeField] GameObject _puzzle;
    [SerializeField] int _id;
	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if(GameManager.Manager._useDown)
			{
				if(GameManager.Manager._questNum == _id)
				{
					GameManager.Manager.UpdateQuest(0);
				}
				
				_puzzle.SetActive(true);
                Time.timeScale = 0;
			} 
        }
		
	}
}
