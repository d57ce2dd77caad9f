using UnityEngine;
using System.Collections;

/// <summary>
/// This is an FPS counter.
/// </summary>

public class FPSCounter : MonoBehaviour
{
	public static string fps;
	
	public float frequency = 0.5f; // The update frequency of the fps

    public int FramesPerSec { get; protected set; }
	
	void Start()
	{
		fps = string.Empty;
		StartCoroutine(FPS());
	}

    private IEnumerator FPS()
    {
        for (; ;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            // WaitForSeconds uses scaled time, so with timeScale 0 this never resumes; the rate
            // itself is measured in real time.
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            fps = FramesPerSec.ToString() + " fps";
        }
    }
}
