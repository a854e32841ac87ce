/*
 * Turns on the train once the bag holds item 4. This happens in Awake if the item is already
 * carried, or when the player presses "Use" inside the trigger. Either way the Station component
 * then removes itself, so it acts only once.
 */
using UnityEngine;

public class Station : MonoBehaviour
{
    [SerializeField]
    private GameObject _train;
    
    void Awake(){
        if(GameManager.Manager._bag.Contains(4)) //Gera um trem ja pronto se chegar no ponto mesmo tendo o Wagon
        {
            _train.SetActive(true);
            Destroy(this);
        }
    }
    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player") && GameManager.Manager._bag.Contains(4) && GameManager.Manager._useDown) //Boa a peça para gerar o train
        {
            print("Colocar");
            _train.SetActive(true);
            Destroy(this);
        }
    }
}
