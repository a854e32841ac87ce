/*
 * In Start, adds a collision forwarder to every child collider, including inactive ones. It also
 * gives every child renderer SonarMaterial while keeping that renderer's previous main texture.
 */
using UnityEngine;

public class SimpleSonarShader_ExampleConfigureChildren : MonoBehaviour {

	public Material SonarMaterial;


	// Use this for initialization
	void Start () {
		Collider[] colliders = GetComponentsInChildren<Collider>(true);
		foreach (Collider childCollider in colliders) {
			childCollider.gameObject.AddComponent<SimpleSonarShader_ExampleCollision>();
		}

		Renderer[] childRenderers = GetComponentsInChildren<Renderer>(true);
		foreach (Renderer childRenderer in childRenderers) {
			Texture previousTextrue = childRenderer.material.mainTexture;
			childRenderer.material = SonarMaterial;
			childRenderer.material.mainTexture = previousTextrue;
		}
	}



}
