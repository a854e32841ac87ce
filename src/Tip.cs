/*
 * Shows a hint for three seconds, then reports _num to GameManager.UpdateTip and deactivates its
 * GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tip : MonoBehaviour
{
    [SerializeField]
    int _num;
    void Update()
    {
        // A new coroutine starts every frame. The first one to finish deactivates the object,
        // which also stops all the others.
        StartCoroutine(HUDControl()); //Espera 3s para desativar o objeto
    }

    public IEnumerator HUDControl()
    {
        yield return new WaitForSeconds(3f);
        GameManager.Manager.UpdateTip(_num);
        this.gameObject.SetActive(false);
    }
}
