// Stand-in for the BloomAndLensFlares image effect: nothing is drawn; it keeps its intensity.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomIntensity;
}
