// Stand-in for the Pro image effects on the game camera: empty components that can be turned off.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
}

public class BloomAndFlares : MonoBehaviour
{
}
