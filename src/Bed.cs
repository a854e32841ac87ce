/*
 * Lets the player sleep through to the next day. While the player is in the trigger with _dayTime
 * at 2 or more, a Use press advances the day and the quest, but only at quest 2 from day 1, quest
 * 6 from day 2, or quest 9 from day 3.
 */
using UnityEngine;

public class Bed : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player")&& GameManager.Manager._dayTime>=2)
        {
            if (GameManager.Manager._useDown)
            {
                
                if(GameManager.Manager._questNum == 2 && GameManager.Manager._day >= 1)
                {
                    
                    GameManager.Manager.ChangeDay();
                    // ChangeDay runs first; for example, quest 2 on day 1 becomes quest 3 on day
                    // 2.
                    GameManager.Manager.UpdateQuest(1);

                }
                else if (GameManager.Manager._questNum == 6 && GameManager.Manager._day >= 2)
                {

                    GameManager.Manager.ChangeDay();
                    
                    GameManager.Manager.UpdateQuest(1);

                }
                else if (GameManager.Manager._questNum == 9 && GameManager.Manager._day >= 3)
                {

                    GameManager.Manager.ChangeDay();
                    GameManager.Manager.UpdateQuest(1);

                }

            }
            
        }

    }
}
