/*
 * Each frame, reads the player's input and passes it to PlayerMovement and PlayerNoise. "Show"
 * sets the noise Block flag, "Run" turns running on and off, and the axes go to SetInput, followed
 * by SetAnim. When a SceneControl exists, this script also pauses the game and shows the other
 * font and the card. Running into anything that is not floor stuns the player for 3 seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(PlayerMovement))]
[RequireComponent(typeof(PlayerNoise))]
public class PlayerInputHandler : MonoBehaviour
{
    private PlayerMovement movement;
    private PlayerNoise noise;
    private bool sceneControl;

    void Start()
    {
        movement = GetComponent<PlayerMovement>();
        noise = GetComponent<PlayerNoise>();
        // Checked only once in Start. In a scene without SceneControl, the pause and font buttons
        // do nothing.
        sceneControl = (SceneControl.Control != null);
    }

    void Update()
    {
        if(Input.GetButtonDown("Show"))
        {
            // Only PlayerNoise's cooldown coroutine sets this back to false.
            noise.Block = true;
        }
        if(Input.GetButtonDown("Run"))
        {
            movement.Runnig = true;
        }
        if(Input.GetButtonUp("Run"))
        {
            movement.Runnig = false;
        }
        // The flag is copied before SetInput, so input is blocked in the same frame that "Show" is
        // pressed.
        movement.Block = noise.Block;
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        movement.SetInput(horizontal, vertical);
        // SetAnim comes after SetInput, so the animator gets this frame's walking state.
        movement.SetAnim();

        if(Input.GetButtonDown("Cancel") && sceneControl)
        {
            SceneControl.Control.Pause(); //Pausa o jogo
        }
        if(Input.GetButtonDown("ChangeFont") && sceneControl)
        {
            SceneControl.Control.ChangeFont(1); //Muda a fonte para Arial
            if(GameManager.Manager._hasLetter)
            {
                SceneControl.Control._card.SetActive(true); //Abre a carta se o jogador pegou
            }
        }
        if(Input.GetButtonUp("ChangeFont") && sceneControl)
        {
            SceneControl.Control.ChangeFont(0); //Muda a fonte de volta
            SceneControl.Control._card.SetActive(false); //Fecha a carta se tiver aberta
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.collider.CompareTag("Floor"))
        {
            return;
        }
        if(movement.Runnig)
        {
            // The player is stunned only when running at the moment of impact.
            Confused();
        }
    }

    public void Confused()
    {
        // Each stun runs its own coroutine, and the first to finish clears IsStuned. A second hit
        // within 3 seconds therefore does not make the stun longer.
        StartCoroutine(ConfusedDown());
    }

    IEnumerator ConfusedDown()
    {
        movement.IsStuned = true;
        yield return new WaitForSeconds(3f);
        movement.IsStuned = false;
    }
}
