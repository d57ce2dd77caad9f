/*
 * Holds only a startRoad reference that is assigned in the editor.
 */
using UnityEngine;

public class MainSceneManager : MonoBehaviour {

	public GameObject startRoad;
}
