/*
 * Scrolls the camera vertically by one-finger drag or mouse wheel, keeping y within
 * vault.data.cameraMin and cameraMax. It snaps back to x 320, y cameraMax whenever
 * vault.data.resetCamera is set. Update handles the reset, then the drag, then calls
 * ScrollController for the wheel.
 */
using UnityEngine;
using watcherClasses;

public class cameraMover : MonoBehaviour
{
    private static float SCROLL_RESISTANCE_COEFFICIENT = 8.0f;

    public float contentOverflowY;
    public float inertiaDuration = 0.95f;  // 0..1
    private float elasticSpringBackTime = 0.5f;  // seconds
    public float contentHeight;
    public float viewHeight;

    public float speed = 0.5f;

    private Vector3 scrollPosition;
    private float scrollVelocity;
    private float timeTouchPhaseEnded;

    private bool scrolling;

    /// <summary>
    /// Fills only fields that are still 0. The view defaults to the full visible height (twice
    /// orthographicSize), the content to the view, and the overflow to their difference, floored at
    /// 0.
    /// </summary>
    private void setupBounds()
    {
        if (viewHeight == 0)
        {
            viewHeight = Camera.main.orthographicSize * 2;
        }
        if (contentHeight == 0)
        {
            contentHeight = viewHeight;
        }
        if (contentOverflowY == 0)
        {
            contentOverflowY = contentHeight - viewHeight;
        }
        if (contentOverflowY < 0)
        {
            contentOverflowY = 0;
        }
    }

    /// <summary>
    /// Returns true only on a frame with wheel input; otherwise it writes back the position it just
    /// read.
    /// </summary>
    public bool ScrollController()
    {
        setupBounds();
      

        scrollPosition = this.gameObject.transform.position;

        float scroll = Input.GetAxis("Mouse ScrollWheel");

        if (scroll != 0.0f)
        {
            scrollPosition = this.gameObject.transform.position;
            // Subtracting Vector3.down raises y, so a wheel delta of 0.1 moves the camera up 40
            // units. The move is kept only when the result lies above cameraMin and at most
            // cameraMax.
            scrollPosition -= Vector3.down * scroll * 400.0f;

            if ((scrollPosition.y <= vault.data.cameraMax) && (scrollPosition.y > vault.data.cameraMin))
            {
                this.gameObject.transform.position = scrollPosition;
            }
            SpringToEdge();

            return true;
        }

        this.gameObject.transform.position = scrollPosition;
        return false;
    }
    
    /// <summary>
    /// Only zeroes scrollVelocity, when the position is below 0 or past contentOverflowY; it never
    /// moves the camera.
    /// </summary>
    private void SpringToEdge()
    {
        if (scrollPosition.y < 0)
        {
            scrollVelocity = 0;
            return;
        }

        if (scrollPosition.y > contentOverflowY)
        {
            scrollVelocity = 0;
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (vault.data.resetCamera)
        {
            scrollPosition = this.gameObject.transform.position;
            scrollPosition.x = 320f;
            scrollPosition.y = vault.data.cameraMax; 

            this.gameObject.transform.position = scrollPosition;
            vault.data.resetCamera = false;
        }

        // Set every frame, so a drag always moves 2.5 units per pixel of touch delta, whatever the
        // inspector holds.
        speed = 2.5f;


        if (Input.touchCount>0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;

                // A drag is applied only when the new y lies strictly between cameraMin and
                // cameraMax; otherwise that frame's movement is dropped.
                if ((this.gameObject.transform.position.y - touchDeltaPosition.y * speed) < vault.data.cameraMax)
                {
                    if ((this.gameObject.transform.position.y - touchDeltaPosition.y * speed) > vault.data.cameraMin)
                    {
                        transform.Translate(0, -touchDeltaPosition.y * speed, 0);
                    }
                }


            }
        }


        scrolling = ScrollController();

    }
}
