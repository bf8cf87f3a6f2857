using System;
using UnityEngine;
using Object= UnityEngine.Object;


// Displaces a vertex grid in the Gerstner wave equation
// Don't add this script manually
// This script is needed for passing parameters for the shader that adjusts the mesh.
// It's simple to replace this script with one that calculates more accurate values.

namespace UnityStandardAssets.Water
{
[ExecuteInEditMode]
[RequireComponent (typeof(WaterBase))]
public class Displace : MonoBehaviour
{
	public void Awake()
	{
		// Awake runs even when the component starts disabled, so this sets the keywords for the
		// starting state either way.
		if(this.enabled)
			OnEnable ();
		else
			OnDisable ();
	}


	public void OnEnable()
    {
        // Shader keywords are global, so this switches displacement on for every shader that
        // checks them.
        Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
        Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
    }

    public void OnDisable()
    {
        Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
        Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
    }
}
}
