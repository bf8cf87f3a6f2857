using System;
using UnityEngine;

namespace UnityStandardAssets.Water
{
/// <summary>
/// Holds the water's shared material for the scripts beside it.
/// </summary>
public class WaterBase : MonoBehaviour
{
	public Material sharedMaterial;
}
}
