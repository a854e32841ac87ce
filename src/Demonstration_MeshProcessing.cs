/*
 * For each object in g, builds an outline mesh in Start with MeshProcessor.processForOutlineMesh.
 * The mesh goes into a new GameObject that copies the object's position, rotation and scale and is
 * rendered with mat.
 */
using UnityEngine;

public class Demonstration_MeshProcessing : MonoBehaviour {

    public GameObject[] g;
    public Material mat;

	// Use this for initialization
	void Start () {

        foreach (var obj in g)
        {
            Mesh debugMesh = MeshProcessor.processForOutlineMesh(obj.GetComponent<MeshFilter>().mesh);

            GameObject debugObject = new GameObject()
            {
                transform =
                {
                    position = obj.transform.position,
                    rotation = obj.transform.rotation,
                    localScale = obj.transform.localScale
                }
            };
            debugObject.name = obj.name + " processed outline";

            debugObject.AddComponent<MeshFilter>().mesh = debugMesh;
            debugObject.AddComponent<MeshRenderer>().material = mat;
            // The width is divided by the x scale only. An object at scale 2 gets 0.025.
            debugObject.GetComponent<MeshRenderer>().material.SetFloat("_Width", 0.05f / obj.transform.localScale.x);
        }
	}
}
