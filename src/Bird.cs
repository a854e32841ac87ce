/*
 * Flies a bird between waypoint objects when the player comes near. DoBirdThing picks a random
 * waypoint other than the current one and records the start time and distance. FixedUpdate then
 * lerps from the current waypoint to the chosen one by elapsed time and snaps onto it once within
 * 0.1. The bird stays active only if the scene starts at _dayTime 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Bird : MonoBehaviour
{
    [SerializeField] bool _moving;
    [SerializeField] int _num;
    [SerializeField] int _now;
    [SerializeField] float _speed;
    [SerializeField] float journeyLength;
    [SerializeField] float startTime;
    [SerializeField] AudioSource audioSource;
    [SerializeField] GameObject[] _places;
    public void Start()
    {
        if(GameManager.Manager._dayTime==1)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
       
    }
    private void FixedUpdate()
    {
        if (_moving == true)
        {

            // On arrival, the target becomes the starting waypoint for the next flight.
            if (Vector3.Distance(transform.position, _places[_num].transform.position) <= 0.1)
            {
                _moving = false;
                transform.position = _places[_num].transform.position;
                _now = _num;

            }
            else
            {
                // Example: a 10-unit journey at _speed 2 takes 5 seconds; Lerp clamps the fraction
                // at 1.
                float distCovered = (Time.time - startTime) * _speed;

                // Fraction of journey completed equals current distance divided by total distance.
                float fractionOfJourney = distCovered / journeyLength;

                // Set our position as a fraction of the distance between the markers.
                transform.position = Vector3.Lerp(_places[_now].transform.position, _places[_num].transform.position, fractionOfJourney);
            }
        }
        

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            DoBirdThing();
        }
    }

    public void DoBirdThing()
    {
        // A new trigger is ignored until the current flight ends.
        if(_moving == true)
        {
            return;
        }
        else
        {
            do
            {
                // The upper bound is exclusive, and the loop needs at least two waypoints to find
                // one that differs from _now.
                _num = Random.Range(0,_places.Length);
            }
            while (_num == _now);
            startTime = Time.time;
            
            journeyLength = Vector3.Distance(_places[_now].transform.position, _places[_num].transform.position);
            transform.LookAt(_places[_num].transform.position);
            _moving = true;
            if(!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }
       
    }
}
