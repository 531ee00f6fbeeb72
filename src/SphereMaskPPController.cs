using UnityEngine;

/// <summary>
/// The demon's shadow mask. PlayerMovement drives radius; each frame the screen effect is handed the
/// radius and the mask's centre, this object's position, as shader globals.
/// </summary>
public class SphereMaskPPController : MonoBehaviour
{
    public float radius;

    void Update()
    {
        Shader.SetGlobalFloat("_MaskRadius", radius);
        Shader.SetGlobalVector("_MaskPosition", transform.position);
    }
}
