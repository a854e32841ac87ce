/*
 * Handles the player's contacts. Hitting anything that is not floor shows hint 1 until
 * GameManager's _hit is set. Standing in a trigger shows hints, lets the player pick up items and
 * use doors, and calls ChangeP on zones tagged MoveP. A picked item goes into GameManager's _bag,
 * becomes _item, changes the HUD icons and updates quest 0.
 */
using UnityEngine;

public class PlayerGameLogic : MonoBehaviour
{
    void OnCollisionEnter(Collision other)
    {
        // Contacts with the floor return early, so only other colliders can show the wall hint.
        if(other.collider.CompareTag("Floor")) //Não é chão
        {
            return;
        }
        if(GameManager.Manager._hit == true)//Não bateu antes
        {
            return;
        }
        SceneControl.Control.ActiveTip(1); //Bateu na parede
    }

    /// <summary>
    /// This runs on every physics step while the player overlaps a trigger, so the hint calls
    /// repeat until their GameManager flags are set.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("MoveP"))
        {
            other.GetComponent<Changer>().ChangeP();
        }

        if(other.CompareTag("Item") && GameManager.Manager._cath == false)
        {
            SceneControl.Control.ActiveTip(2);
        }

        if(other.CompareTag("Item") && GameManager.Manager._catchDown)
        {
            // _item holds only the ID of the latest pickup, while _bag keeps every ID. Doors are
            // checked against _item.
            GameManager.Manager._item = other.GetComponent<Item>().ID; //Pega o ID do Item
            GameManager.Manager._bag.Add(other.GetComponent<Item>().ID);
            if(GameManager.Manager._stick)
            {
                SceneControl.Control.ChangeIcon2(other.GetComponent<Item>()._icon); //Verifica se o jogador já pegou a vara e troca o icone das ondas
            }
            else   
            {
                SceneControl.Control.ChangeIcon(other.GetComponent<Item>()._icon); //Troca o icone do item e guarda no inventario
            }
            // This test runs after the icon update, so the stick itself (ID 0) goes through
            // ChangeIcon. Only later pickups go through ChangeIcon2.
            if(GameManager.Manager._item == 0) //Se o jogador pegou a vara
            {
                GameManager.Manager._stick = true;
                SceneControl.Control.ActivateIcon2();
            }
            // Destroy with a delay of 0 still removes the object only at the end of the frame.
            Destroy(other.gameObject, 0);
            GameManager.Manager.UpdateQuest(0);
            SceneControl.Control.DesativeInfo(); //Desativa todos os icones das ondas caso estivessem ativos
        }

        if(other.CompareTag("Door") && GameManager.Manager._use == false)
        {
            SceneControl.Control.ActiveTip(3); //Mostra que o jogador pode interagir com a porta
        }

        if(other.CompareTag("Door") && GameManager.Manager._useDown)
        {
            // Only the item picked up last is offered to the door.
            other.GetComponent<Door>().Verify(GameManager.Manager._item); //Verifica se o jogador tem item necessario para abrir 
        }
        
    }
}
