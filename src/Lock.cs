/*
 * Combination lock with rotating wheels. Up and Down move the selection between wheels with
 * wraparound. Left and Right turn the selected wheel a quarter and step its digit within 0 to 3,
 * and each turn checks the combination. A win stops input and selects the win button. Close hides
 * the puzzle, unblocks SceneControl and restores the time scale. Input is read in Update, which
 * still runs at time scale 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lock : MonoBehaviour
{
	int _num;
	[SerializeField] int[] _psw;
	[SerializeField] int[] _try;
	[SerializeField] GameObject[] _whells;
	[SerializeField] GameObject _puzzle;
    [SerializeField] GameObject _win;
    bool _won;
	// OnEnable is called each time the puzzle opens
    void OnEnable()
    {
        SceneControl.Control._block = true;
        _whells[_num].GetComponent<Button>().Select();
    }


	void Update()
	{
		if (_won == false)
		{
			if (Input.GetButtonDown("Up"))
			{
				_num--;
				if (_num < 0)
				{
					_num = _whells.Length - 1;
				}
                _whells[_num].GetComponent<Button>().Select();
            }
			if (Input.GetButtonDown("Down"))
			{

				_num++;
				if (_num >= _whells.Length)
				{
					_num = 0;
				}
                _whells[_num].GetComponent<Button>().Select();
			}
			if (Input.GetButtonDown("Left"))
			{
                
                _whells[_num].transform.Rotate(0, 0, 90, Space.Self);
				_try[_num] = _try[_num] + 1;
				// Example: Left on 3 wraps to 0, matching the four quarter turns of a full
				// rotation; Right on 0 gives 3.
				if (_try[_num] > 3)
				{
					_try[_num] = 0;
				}
				

                Verify();
			}
			if (Input.GetButtonDown("Right"))
			{
                
                _whells[_num].transform.Rotate(0, 0, -90, Space.Self);
				_try[_num] = _try[_num] - 1;
				if (_try[_num] < 0)
				{
					_try[_num] = 3;
				}
				

                Verify();
			}

			

			
		}
	}
	void Verify()
	{
		int i = 0;
		for(int count = 0; count<_psw.Length; count++)
		{
			if(_psw[count] == _try[count])
			{
				i++;
			}
		}
		// A win needs three matching positions.
		if (i == 3)
		{
			_won = true;
            _win.SetActive(true);
            _win.GetComponent<Button>().Select();
		}
	}

    public void Close()
	{
        _puzzle.SetActive(false);
        SceneControl.Control._block = false;
        Time.timeScale = 1;
    }
}
