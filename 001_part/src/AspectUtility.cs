/*
 * Fits the main orthographic camera to the screen: screens narrower than the 1.6 target aspect get
 * a larger size, e.g. 4:3 truncates to 1.33 and gives 4 × 1.6 / 1.33 ≈ 4.81.
 */
using UnityEngine;

public class AspectUtility : MonoBehaviour {

    public static float targetAspect = 1.6f;
    public static float DefaultSize = 4f;
   static Camera cam;
    void Awake()
    {
        cam = Camera.main;
        SetCamera();
    }
    public static void SetCamera()
    {
        float windowaspect = (Screen.width * 100 / Screen.height) / 100f;
        if (targetAspect > windowaspect)
        {
            cam.orthographicSize = (DefaultSize * targetAspect) / windowaspect;
        }
        else
        {
            cam.orthographicSize = DefaultSize;
        }
    }

}
