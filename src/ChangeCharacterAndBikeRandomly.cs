using UnityEngine;

/// <summary>
/// Dresses the demo rider in a random one of its character meshes and a random one of its skins.
/// </summary>
public class ChangeCharacterAndBikeRandomly : MonoBehaviour {
	public SkinnedMeshRenderer characterRenderer;
	public Mesh[] characterMeshes;
	public Material[] characterSkins;

	public void SwapCharacterModelMeshAndSkin() {
		characterRenderer.sharedMesh = characterMeshes[Random.Range(0, characterMeshes.Length)];
		characterRenderer.material = characterSkins[Random.Range(0, characterSkins.Length)];
	}
}
