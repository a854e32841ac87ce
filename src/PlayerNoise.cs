/*
 * Sends out the player's sonar pulse. MakeNoise starts the SonarShader ring and the SonarDetection
 * sweep at the player's position. It uses wandIntesity once GameManager reports _stick, and
 * intensity before that. Further pulses are then locked out for cooldownTime. When the cooldown
 * ends it also clears Block, which PlayerInputHandler copies into movement.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SonarShader))]
[RequireComponent(typeof(SonarDetection))]
public class PlayerNoise : MonoBehaviour
{
    private SonarShader shader;
    private SonarDetection detection;
    bool cooldown;
    bool block;
    [SerializeField]
    float intensity;
    [SerializeField]
    float wandIntesity;
    [SerializeField]
    float cooldownTime;
    /// <summary>
    /// Checked once in Start. Without a GameManager, intensity is always used.
    /// </summary>
    bool gm;

    public bool Block { get => block; set => block = value; }

    void Start()
    {
        gm = (GameManager.Manager != null);
        cooldown = block = false;
        shader = GetComponent<SonarShader>();
        detection = GetComponent<SonarDetection>();
    }

    public void MakeNoise()
    {
        if (!cooldown)
        {
            Vector3 position = transform.position;
            float inte = intensity;
            if(gm)
            {
                // The same value sets both the size of the ring and the radius of the detection
                // sweep.
                inte = (GameManager.Manager._stick) ?
                wandIntesity : intensity;
            }
            shader.StartSonarRing(position, inte);
            detection.StartDetection(position, inte);
            cooldown = true;
            StartCoroutine(StartCooldown());
        }
    }
    IEnumerator StartCooldown()
    {
        yield return new WaitForSeconds(cooldownTime);
        cooldown = false;
        // Clearing Block here ends the movement lock that started with "Show".
        block = false;
    }

   
}
