using System;
using UnityEngine;
using Object = UnityEngine.Object;


// Just add this script to your water
// This script is responsible for setting the shader keyword that makes the Gerstner waves in the water asset.

// This script just inherits the Displace.cs script
namespace UnityStandardAssets.Water
{
[ExecuteInEditMode]
[RequireComponent(typeof(WaterBase))]
public class GerstnerDisplace : Displace { }
}
