/*
 * Sizes the orthographic camera once, in Awake, so the 640-wide native layout exactly fills the
 * screen width. It then stores the size and scales in vault.data and in static fields for other
 * scripts, and logs them locally and through talkToServer.
 */
using UnityEngine;
using watcherClasses;

public class cameraController : MonoBehaviour
{
    public Vector2 nativeResolution = new Vector2(640, 960);
    public static float scale = 1.0f;
    public static float scaleX = 1.0f;
    public static float scaleV = 1.0f;

    public static float minCameraPosition = 480f;
    public static float maxCameraPosition = 480f;

    private void Awake()
    {
        var camera = GetComponent<Camera>();

        if (camera.orthographic)
        {
            float aspectRatio = (float)Screen.width / (float)Screen.height;

            scale = Screen.width / nativeResolution.x;
            scaleV = Screen.height / nativeResolution.y;

            // Apart from integer halving of the width, this reduces to Screen.height / 2 / scale:
            // a 1080 x 1920 screen gives a scale of 1.6875 and a size of about 568.9.
            camera.orthographicSize = Screen.width / 2 / aspectRatio / scale;

            vault.data.cameraSize = camera.orthographicSize;
            vault.data.cameraMax = camera.orthographicSize * (-1);
            // cameraMax and cameraMin both start at -size, the camera's own y.
            vault.data.cameraMin = camera.orthographicSize * (-1);

            vault.data.cameraScale = scale;
            vault.data.cameraScaleV = scaleV;

            Debug.Log("Width: " + Screen.width + " CameraSize: " + camera.orthographicSize + " ScreenWidth:" + Screen.width +
            " ScreenHeight:" + Screen.height + " AspectRatio:" + aspectRatio + " Scale:" + scale + " ScaleV:" + scaleV);

            gameObject.GetComponent<talkToServer>().dbg("Width: " + Screen.width + " CameraSize: " + camera.orthographicSize + " ScreenWidth:" + Screen.width +
            " ScreenHeight:" + Screen.height + " AspectRatio:" + aspectRatio + " Scale:" + scale + " ScaleV:" + scaleV, "Launch");


            // Centres the camera at x 320 and y -size, so the view spans from y 0 down to -2 ×
            // size.
            Vector3 fixedPosition = transform.position;
            fixedPosition.x = Screen.width / 2 / scale;
            fixedPosition.y = camera.orthographicSize * (-1);
            transform.position = fixedPosition;
        }
    }
}
