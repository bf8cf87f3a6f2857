using System;
using UnityEngine;
using Object= UnityEngine.Object;


// Just add this script to your water
// This script is used to drive the specularlight that comes from the directional light (assumes the shader supports it)
namespace UnityStandardAssets.Water
{
 [RequireComponent (typeof(WaterBase))]
[ExecuteInEditMode]
 public class SpecularLighting : MonoBehaviour
{
    public Transform specularLight;

    private WaterBase m_WaterBase;

    public void Start()
    {
        m_WaterBase = (WaterBase) gameObject.GetComponent(typeof (WaterBase));
    }


    public void Update()
    {
        // Looked up again whenever the reference is missing, so Update does not depend on Start
        // having run.
        if (!m_WaterBase)
        {
            m_WaterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
        }

        // The light's forward vector becomes the light direction on the shared material, so all
        // water using it gets the same value.
        if (specularLight && m_WaterBase.sharedMaterial)
            m_WaterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
    }
}
}
