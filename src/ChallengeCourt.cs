/*
 * Replaces the mesh's three material slots, keeping slot 0 and putting back in slot 1, front in
 * slot 2.
 */
using UnityEngine;
 
public class ChallengeCourt : MonoBehaviour
{
 
    public void ChangeMaterials(Material front, Material back)
    {
 
        var meshRenderer = GetComponent<MeshRenderer>();
        var materials = new Material[3];
 
        materials[0] = meshRenderer.materials[0];
        materials[2] = front;
        materials[1] = back;
        meshRenderer.materials = materials;

    }
}
