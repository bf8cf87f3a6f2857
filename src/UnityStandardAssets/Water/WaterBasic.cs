using System;
using UnityEngine;
using Object= UnityEngine.Object;

// This script drives the uv-channel animations in its accompanying material.
// Usually it's easier to make the script in charge of it's own unique maaterial (but based on a generic water material).
// This script is preferred for minimal setups and applications that
// may not require fancy materials with lots of animated material parameters (i.e. mobile).
namespace UnityStandardAssets.Water
{
/// <summary>
/// Runs in edit mode too, so the waves also move in the Scene view. It writes to the shared
/// material, so every renderer using that material scrolls together.
/// </summary>
[ExecuteInEditMode]
public class WaterBasic : MonoBehaviour
{
    void Update()
    {
        // Get renderer
        Renderer renderer = GetComponent<Renderer>();

        // Early out if we are missing our renderer.
        if (!renderer) return;

        // Get the material
        Material material=renderer.sharedMaterial;

        // Early out if we don't have a material to work with.
        if (!material) return;

        // Calculate our parameters for material animations.
        Vector4 waveSpeed = material.GetVector("WaveSpeed");
        float waveScale = material.GetFloat("_WaveScale");
        // Dividing by 20 slows the scroll: with speed 1 and scale 1, an offset reaches 1 after 20
        // seconds.
        float t = Time.time/20.0f;

        Vector4 offsetAnimated = waveSpeed*(t*waveScale);
        // Each component wraps into [0, 1) so offsets stay small as time grows; 2.3 becomes 0.3.
        Vector4 offset4 = new Vector4(Mathf.Repeat(offsetAnimated.x, 1.0f), Mathf.Repeat(offsetAnimated.y, 1.0f), Mathf.Repeat(offsetAnimated.z, 1.0f), Mathf.Repeat(offsetAnimated.w, 1.0f));
        // Set the new parameters for the material.
        material.SetVector("_WaveOffset", offset4);
    }
}
}
