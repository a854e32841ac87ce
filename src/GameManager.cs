/*
 * Holds game state shared across scenes in a single persistent Manager. This covers the day and
 * its clock, the bag of item indices, quest progress, tip flags, and the per-step Use and Catch
 * presses that trigger scripts read in their physics callbacks. FixedUpdate advances the clock
 * while _isStart is set, derives _dayTime from it, and loads a fixed scene when the day runs out.
 * UpdateQuest, ChangeDay and Memorize change progress and pass the new quest text or day to
 * SceneControl.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public static GameManager Manager;
    public int _day= 1;
    public bool _isDay = true;
    public int _dayTime;
    public List<GameObject> _itens;
    public List<int> _bag;
    public int _doorVerify;
    public GameObject _unknown;
    public GameObject _space;
    public GameObject _player;
    public bool _stick;
	public bool _hit;
	public bool _move;
	public bool _use;
	public bool _cath;
	public bool _hasLetter;
    public bool _questMind = true;
    public bool _isStart;
    public Font[] _fonts;
    public int _item;
	public int _questNum;
    public int _nextScene;
    public int _memorized;
    public int[] _lastPlace;
    public string[] _quests;
    public string[] _minds;
    public string[] _mindQuest;
    public float _timer;
    public Quaternion _pointer;
    public bool _useDown;
    public bool _catchDown;
    bool _useNext;
    bool _catchNext;
    bool _stepped;
    void Awake()
    {
        // The first instance survives scene loads; later copies from reloaded scenes destroy
        // themselves.
        if(Manager == null)
        {
            Manager = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
        Cursor.lockState = CursorLockMode.Locked;
    }
    // Use and Catch are down for one frame, which may hold no physics step or several. The
    // triggers see each press in one step: the frame's first, or the next one after a frame
    // without steps while the game runs.
    void Update()
    {
        _useNext |= Input.GetButtonDown("Use") && !_stepped && Time.deltaTime > 0;
        _catchNext |= Input.GetButtonDown("Catch") && !_stepped && Time.deltaTime > 0;
        _stepped = false;
    }
    void FixedUpdate()
    {
        // Example: in a frame with two steps, the first step sees the press with _stepped false,
        // and the second sees _stepped true. The Update after them also sees _stepped true and
        // latches nothing.
        _useDown = Input.GetButtonDown("Use") && !_stepped || _useNext;
        _catchDown = Input.GetButtonDown("Catch") && !_stepped || _catchNext;
        _useNext = _catchNext = false;
        _stepped = true;

        if (_isStart == true)
        {
            // Rounding to hundredths on each step keeps the running sum at two decimals.
            _timer = Mathf.Round((_timer + Time.fixedDeltaTime) * 100) / 100;

        }
        // Thresholds in seconds: past 180 sets 1, past 540 sets 2, past 618 sets 3. Below 180,
        // _dayTime keeps its value, which ChangeDay resets to 0.
        if (_timer > 618)
        {
            _dayTime = 3;

        }
        else if (_timer > 540)
        {
            _dayTime = 2;
           
        }
        else if (_timer > 180)
        {
            _dayTime = 1;
        }
      
        // At 720 seconds the clock restarts and the fixed scene loads.
        if(_timer >= 720)
        {
            _timer = 0;
            SceneTransitionManager.LoadScene("Quarto Abigail");
        }
      
    }
    public void UpdateQuest(int _num)
	{
        // 0 recomputes the quest from the bag. The checks run in order, so item 1 overrides the 2
        // set by item 7, and items 6, 5 and 3 each add one. Example: a bag with 7, 1 and 5 gives 3
        // + 1 = 4. Any other value steps the quest by one.
        if(_num == 0)
		{
            if (Manager._bag.Contains(7))
            {

                _questNum = 2;
                _hasLetter = true;
            }
            if (Manager._bag.Contains(1))
            {
                _questNum = 3;
            }
            if (Manager._bag.Contains(6))
            {
                _questNum +=1;
            }
            if (Manager._bag.Contains(5))
            {
                _questNum +=1;
            }
            if (Manager._bag.Contains(3))
            {
                _questNum +=1;
            }
            
		}
		else
		{
            _questNum++;
		}
        // _questNum must stay within the bounds of _quests.
        SceneControl.Control.SetQuest(Manager._quests[Manager._questNum]);

    }
    public void UpdateTip(int _num)
    {
        // Values 0 to 3 each set one tip flag; any other value changes nothing.
        if (_num == 0)
        {
            _move = true;
        }
        else if (_num == 1)
        {

            _hit = true;
        }
        else if (_num == 2)
        {
            _cath = true;
        }
        else if (_num == 3)
        {
            _use = true;
        }

    }
	public void ChangeDay()
	{
        _day+=1;
        _timer = 0;
        _dayTime = 0;
        _isDay = true;
        _questMind = true;
        SceneControl.Control.ChangeDay();


    }
    public void Memorize()
    {
        _memorized++;
        // Only the fifth call advances the quest; later calls do not.
        if (_memorized == 5)
        {
            UpdateQuest(1);
        }

    }

}
