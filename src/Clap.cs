using UnityEngine;

public class Clap : MonoBehaviour
{
    PlayerNoise noise;

    // Start is called before the first frame update
    void Start()
    {
        noise = GetComponentInParent<PlayerNoise>();
    }

    public void MakeNoise()
    {
        noise.MakeNoise();
    }
}
