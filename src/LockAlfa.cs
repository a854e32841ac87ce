/*
 * Letter lock. Buttons append letters through SelectLetter, Verify compares the attempt with the
 * password and shows a win or lose panel, and TryAgain clears the attempt and reselects the first
 * letter. Winning adds item 6 to the bag once, which UpdateQuest(0) counts. Close, also called on
 * every frame that Cancel is held, keeps a winning attempt, hides the puzzle, unblocks
 * SceneControl and restores the time scale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LockAlfa : MonoBehaviour
{
    int _num;
     bool _won;
    [SerializeField]List<string> _try;
    [SerializeField] string[] _psw;
    [SerializeField] GameObject _puzzle;
    [SerializeField] GameObject _win;
    [SerializeField] GameObject _firstLetter;
    [SerializeField] GameObject _lose;
    
    void OnEnable()
    {
        SceneControl.Control._block = true;
        _firstLetter.GetComponent<Button>().Select();
    }


    void Update()
    {
        if(Input.GetButton("Cancel"))
        {
            Close();
        }
    }

    public void SelectLetter(string _letter)
	{
         _try.Add(_letter);
        
    }
    public void Limpa()
	{
        _try.Clear();
	}

    public void Verify()
    {
        int i = 0;
        
        for (int count = 0; count < _try.Count && count < _psw.Length; count++)
        {

            if (_psw[count] == _try[count])
            {
                i++;
            }
        }
        // Example: the password A B C fails with A B (two matches) and with A B C D (the length
        // differs).
        if (i == _psw.Length && _try.Count == _psw.Length)
        {
            _won = true;
            _win.SetActive(true);
            _win.GetComponent<Button>().Select();
            if (!GameManager.Manager._bag.Contains(6))
                GameManager.Manager._bag.Add(6);
        }
        else
		{
            _lose.SetActive(true);
            _lose.GetComponent<Button>().Select();
        }
    }
    public void TryAgain()
	{
        Limpa();
        _lose.SetActive(false);
        _firstLetter.GetComponent<Button>().Select();
    }
    public void Close()
    {
        if (_won == false)
		{
            Limpa();
        }
       
        _puzzle.SetActive(false);
        SceneControl.Control._block = false;
        Time.timeScale = 1;
    }
}
