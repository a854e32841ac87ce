/*
 * Runs the UI and flow of a play scene and is reachable through the static Control. Awake shows
 * only the location object for the current day. Start sets quest text, held-item icons and the
 * clock pointer, spawns the player at the stored entry point, then begins the day banner or the
 * recurring thought text. Pause toggles the pause menu and time scale or closes an open puzzle.
 * Other public methods pass UI events to GameManager, SoundManager and scene loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class SceneControl : MonoBehaviour
{
    public static SceneControl Control;

    [SerializeField]
    GameObject _iconItem;
    [SerializeField]
    GameObject _iconItem2;
    [SerializeField]
    GameObject _puzzle;
    [SerializeField]
    GameObject _showDay;
    [SerializeField]
    GameObject _pointer;
    [SerializeField]
    GameObject[] _tips; 
    [SerializeField]
    GameObject[] _places;
    [SerializeField]
    GameObject[] _menus;
    [SerializeField]
    GameObject[] _dayPlaces;
    [SerializeField]
    Text _questTxt;
    [SerializeField]
    Slider[] _sliders;

    [HideInInspector]
    public bool _isPaused = false;
    [HideInInspector]
    public bool _block = false;
    [HideInInspector]
    public bool _showmind = true;
    [HideInInspector]
    public bool _refresh;

    public int _menuId = 0;
    public float _showTime;
    public float _refreshTime;
    public float _journeyLength;

    public GameObject _itenInfo;
    public GameObject _midText;
    public GameObject _card;
    private MusicChanger musicChanger;

    void Awake()
    {
        for (int i = 0; i < _dayPlaces.Length; i++)
        {
            _dayPlaces[i].SetActive(false);
        }

        // _day is 1-based and clamped to the last entry. With three places, day 2 shows index 1
        // and day 5 shows index 2.
        if (_dayPlaces.Length >= GameManager.Manager._day)
        {
            _dayPlaces[GameManager.Manager._day - 1].SetActive(true);
        }
        else
        {
            _dayPlaces[_dayPlaces.Length - 1].SetActive(true);
        }
    }

    void Start()
    {
        SoundManager.Mixer.PlayClip(-1);

        // The first instance becomes Control; later ones remove only this component.
        if (Control == null)
            Control = this;
        else
            Destroy(this);

        // Pause sets the time scale to 0, so it is reset here when a scene starts.
        Time.timeScale = 1;

        if(!GameManager.Manager._move)
        {
            ActiveTip(0);
        }

        SetQuest(GameManager.Manager._quests[GameManager.Manager._questNum]);

        // With the second slot on, the held item's icon goes there only for IDs above 0. Otherwise
        // the first slot shows any item above -1.
        if (GameManager.Manager._stick)
        {
            ActivateIcon2();
            if(GameManager.Manager._item > 0)
            {
                ChangeIcon2(GameManager.Manager._itens[GameManager.Manager._item].GetComponent<Item>()._icon);
            }
        }
        else
        {
            if(GameManager.Manager._item > -1)
            ChangeIcon(GameManager.Manager._itens[GameManager.Manager._item].GetComponent<Item>()._icon);
        }

        // SpawnP picks the spawn point from _lastPlace at this scene's build index, which GetID
        // fills in.
        SpawnP();

        // The day banner runs once per day, because ShowDay clears _isDay and then starts the
        // thought loop.
        if(GameManager.Manager._isDay)
        {
            StartCoroutine(ShowDay());
        }
        else
        {
            StartCoroutine(ShownMind());
        }

        _pointer.transform.rotation = GameManager.Manager._pointer;
        SetPointer();
    }

    private void FixedUpdate()
    {
        SetPointer();
    }

    public void Pause()
    {
        if (!_block)
        {
            // Not blocked: _menus[0] is the pause panel, and _menus[1] stays active during play.
            if (!_isPaused)
            {
                Time.timeScale = 0;
                _menus[0].SetActive(true);
                _menus[1].GetComponentInChildren<Button>().Select();
                _isPaused = true;

                _menuId = 0;
            }
            else if (_isPaused && _menuId == 0)
            {
                Time.timeScale = 1;
                for (int i = 0; i < _menus.Length; i++)
                {
                    _menus[i].SetActive(false);
                }
                _menus[1].SetActive(true);
                _isPaused = false;
            }
            else if (_isPaused && _menuId == 1)
            {
                for (int i = 1; i < _menus.Length; i++)
                {
                    _menus[i].SetActive(false);
                }
                _menus[1].SetActive(true);
                _menuId = 0;
                _menus[1].GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            // When _block is set, Cancel closes the puzzle and resumes time.
            if (_puzzle != null)
            {
                Time.timeScale = 1;
                _puzzle.SetActive(false);
                _block = false;
            }
        }
    }

    public void OpenMenu()
    {
        _menuId = 1;
    }

    public void ChangeFont(int index)
    {
        _questTxt.transform.GetComponent<FontChanger>().ChangeFont(index);
    }

    public void ChangePlace(string _pName)
    {
        SceneManager.LoadScene(_pName);
    }

    public void ChangeDay()
    {
        SceneManager.LoadScene(4);
    }

    public void ChangeIcon(Sprite _icon)
    {
        _iconItem.GetComponent<Image>().sprite = _icon;
    }

    public void ChangeIcon2(Sprite _icon)
    {
        _iconItem2.GetComponent<Image>().sprite = _icon;
    }

    public void ActivateIcon2()
    {
        ChangeIcon(GameManager.Manager._itens[0].GetComponent<Item>()._icon);
        _iconItem2.SetActive(true);
    }

    public void SetQuest(string _text)
    {
        _questTxt.text = _text;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ActiveTip(int _num)
    {
        _tips[_num].SetActive(true);
    }

    public void GetID(int _id)
    {
        // Records an entry point for the current scene so the next SpawnP here uses _places[_id].
        GameManager.Manager._lastPlace[SceneManager.GetActiveScene().buildIndex] = _id;
    }

    public void ItemInfo(Sprite _icon, string _name, string _descrip)
    {
        _itenInfo.SetActive(true);
        // Children are found by the paths "BG/ItemIcon", "BG/ItemName" and "BG/Description".
        // Renaming them makes Find return null.
        _itenInfo.transform.Find("BG/ItemIcon").gameObject.GetComponent<Image>().sprite = _icon;
        _itenInfo.transform.Find("BG/ItemName").gameObject.GetComponent<Text>().text = _name;
        _itenInfo.transform.Find("BG/Description").gameObject.GetComponent<Text>().text = _descrip;
    }

    public void DesativeInfo()
    {
        _itenInfo.SetActive(false);
    }

    void SpawnP()
    {
        GameObject player = Instantiate(GameManager.Manager._player, _places[GameManager.Manager._lastPlace[SceneManager.GetActiveScene().buildIndex]].transform.position, Quaternion.identity);
        player.transform.GetChild(0).transform.rotation = _places[GameManager.Manager._lastPlace[SceneManager.GetActiveScene().buildIndex]].transform.rotation;
    }

    void Mind()
    {
        _midText.SetActive(true);
        
        // Shows a random thought unless a quest thought is pending. A quest thought is indexed by
        // _day and shown once, then the flag is cleared.
        if(!GameManager.Manager._questMind)
        {
            _midText.GetComponent<Text>().text = GameManager.Manager._minds[Random.Range(0, GameManager.Manager._minds.Length)];
        }
        else
        {
            _midText.GetComponent<Text>().text = GameManager.Manager._mindQuest[GameManager.Manager._day];
            GameManager.Manager._questMind = false;
        }
        
        _showmind = false;
    }

    /// <summary>
    /// ShownMind and RefreshMind restart each other endlessly. With _showTime 3 and _refreshTime
    /// 10, a thought appears every 13 s. WaitForSeconds uses scaled time, so pausing halts the
    /// cycle.
    /// </summary>
    public System.Collections.IEnumerator ShownMind()
    {
        Mind();
        yield return new WaitForSeconds(_showTime);
        _midText.SetActive(false);
        StartCoroutine(RefreshMind());
    }

    public System.Collections.IEnumerator RefreshMind()
    {
        yield return new WaitForSeconds(_refreshTime);
        StartCoroutine(ShownMind());
    }

    public System.Collections.IEnumerator ShowDay()
    {
        _showDay.SetActive(true);
        _showDay.GetComponent<Text>().text = "Dia " + GameManager.Manager._day;
        yield return new WaitForSeconds(2f);
        _showDay.SetActive(false);
        GameManager.Manager._isDay = false;
        StartCoroutine(ShownMind());
    }

    void SetPointer()
    {
        // Steps 0.025 degrees clockwise per physics step, which is 1.25 degrees per second at a
        // 0.02 s step, or 288 s per full turn.
        _pointer.transform.Rotate(new Vector3(0, 0, -0.025f));
        // When GameManager's _timer equals one of these four values exactly, the pointer snaps to
        // the paired angle.
        if (GameManager.Manager._timer == 669)
        {
            _pointer.transform.rotation = Quaternion.Euler(0, 0, 25);
        }
        else if (GameManager.Manager._timer == 579)
        {
            _pointer.transform.rotation = Quaternion.Euler(0, 0, 73);
        }
        else if (GameManager.Manager._timer == 360)
        {
            _pointer.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if(GameManager.Manager._timer == 90)
        {
            _pointer.transform.rotation = Quaternion.Euler(0, 0, -50);

        }
    }

    public void SetMasterVol (float _vol)
    {
        SoundManager.Mixer.SetMasterVol(_vol);
    }

    public void SetFXVol(float _vol)
    {
        SoundManager.Mixer.SetFXVol(_vol);
    }

    public void MuteMaster(bool _isMute)
    {
        // The current slider value is passed with the mute flag.
        SoundManager.Mixer.MuteMaster(_isMute, _sliders[0].value);
    }

    public void MuteFX(bool _isMute)
    {
        SoundManager.Mixer.MuteFX(_isMute, _sliders[1].value);
    }

    public void GetPointer()
    {
        // Stores the rotation so Start can restore it in the next scene.
        GameManager.Manager._pointer = _pointer.transform.rotation;
    }
}
