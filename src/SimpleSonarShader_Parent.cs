/*
 * Keeps the last 20 sonar hits in two queues of fixed size and sends them to every child
 * renderer's material as the "_hitPts" and "_Intensity" arrays. Start fills both queues with
 * filler entries, so the arrays always hold 20 elements. Each StartSonarRing drops the oldest hit
 * and adds the new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SimpleSonarShader_Parent : MonoBehaviour {
	private static readonly Vector4 GarbagePosition = new Vector4(-5000,-5000,-5000,-5000);

	private static int QueueSize = 20;

	private Renderer[] ObjectRenderers;

	private Queue<Vector4> positionsQueue = new Queue<Vector4>(QueueSize);
		
	private Queue<float> intensityQueue = new Queue<float>(QueueSize);
	
	// Use this for initialization
	private void Start () {
		ObjectRenderers = GetComponentsInChildren<Renderer>();

		for(int i = 0; i < QueueSize; i++)
		{
			positionsQueue.Enqueue(GarbagePosition);
			intensityQueue.Enqueue(-5000);
		}
	}
	
    public void StartSonarRing(Vector4 position, float intensity)
    {

        // The hit's w component is overwritten with the time since the level loaded, so each entry
        // carries the time it started.
        position.w = Time.timeSinceLevelLoad;
        // Removing one and adding one keeps exactly QueueSize entries. A call before Start would
        // Dequeue from an empty queue, which throws.
        positionsQueue.Dequeue();
        positionsQueue.Enqueue(position);

        intensityQueue.Dequeue();
        intensityQueue.Enqueue(intensity);

        foreach (Renderer objectRenderer in ObjectRenderers)
        {

            // Renderers that have been destroyed fail Unity's null check and are skipped.
            if (objectRenderer)
            {
                objectRenderer.material.SetVectorArray("_hitPts", positionsQueue.ToArray());
                objectRenderer.material.SetFloatArray("_Intensity", intensityQueue.ToArray());
            }

        }
    }
}
