/*
 * Moves objects along a route made of a path object's descendants, and draws such routes in the
 * editor. pathGizmos joins its points array into a closed loop of gizmo lines. PlayerPath and
 * uiPathMovement share the same logic and differ only in speed, 4 versus 50 units per second.
 * Start gathers the waypoints and places the object on the first. Each Update steps forward if the
 * object is moving, then hands over to changingNextPoint within 1 unit of the target, which picks
 * the next waypoint and restarts or stops movement.
 */
using UnityEngine;

public class pathGizmos : MonoBehaviour
{

    public GameObject[] points;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDrawGizmos()
    {
        for (int i = 0; i < points.Length; i++)
        {

            if (i < points.Length - 1)
            {
                Gizmos.DrawLine(points[i].transform.position, points[i + 1].transform.position);
            }
            if (i == points.Length - 1)
            {

                Gizmos.DrawLine(points[i].transform.position, points[0].transform.position);
            }
        }
    }
    
}

public class PlayerPath : MonoBehaviour
{
    private const string soundPrefs = "soprefs";

    public bool moveInLoop;

    float speed = 4f;

    /// <summary>
    /// smoothRotation, smoothnessOfRotation and waitOnPoints are private and not assigned in this
    /// class, so they stay false and 0. The object therefore turns with LookAt and resumes at once
    /// at each point.
    /// </summary>
    bool smoothRotation;

    float smoothnessOfRotation;

    bool waitOnPoints;
    
    GameObject cameraGameObject;

    GameObject gamePlayPanel;

    GameObject demoPanel;

    GameObject demoGameObject;

    GameObject levelPath;

    public GameObject pathGameObject;

    public Transform[] points;

    public Transform nextPoint;

    bool isMoving;

    float distance;

    int i;

    void Start()
    {
        // GetComponentsInChildren includes the path object itself, which is filtered out, while
        // all deeper descendants stay in hierarchy order. Needs at least one descendant for
        // points[0] below.
        points = System.Array.FindAll(pathGameObject.transform.GetComponent<Transform>().gameObject.GetComponentsInChildren<Transform>(), point => point != pathGameObject.transform);

        transform.position = points[0].transform.position;

        // Targeting the start point makes the first Update see distance 0 and call
        // changingNextPoint. That call re-targets points[0], sets i to 1 and starts moving, and
        // the next call moves on to points[1].
        nextPoint = points[0].transform;

        speed = 4f;
    }

    void Update()
    {
        if (isMoving == true)
        {
            moveForward();
        }
        distance = calculateDistance();

        if (distance < 1f)
        {
            changingNextPoint();
        }
    }

    void moveForward()
    {
        // Translates along the current facing before turning, so the new heading takes effect next
        // frame. At speed 4 and a 0.02 s frame this is 0.08 units, well inside the 1-unit arrival
        // radius.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);

        if (smoothRotation == true)
        {
            Quaternion targetRot = Quaternion.LookRotation(nextPoint.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * smoothnessOfRotation);
            
        }
        else
        {
            transform.LookAt(nextPoint.position);
        }
    }

    float calculateDistance()
    {
        float distance = Vector3.Distance(transform.position, nextPoint.position);
        return distance;
    }

    void changingNextPoint()
    {
        // Takes points[i] as the target and advances i. After the last point, movement stays off
        // unless moveInLoop resets i to 0, which makes points[0] the next target.
        if (i < points.Length)
        {

            isMoving = false;

            nextPoint = points[i].transform;

            i++;

            if (waitOnPoints == true)
            {
                Invoke("movingStart", 2f);
            }
            else
            {
                movingStart();
            }
        }
        else
        {

            isMoving = false;

            if (moveInLoop == true)
            {
                i = 0;
                if (waitOnPoints == true)
                {
                    Invoke("movingStart", 2f);
                }
                else
                {
                    movingStart();
                }

            }

        }
    }

    void movingStart()
    {
        isMoving = true;
    }


}

/// <summary>
/// Same waypoint follower as PlayerPath at speed 50, e.g. 0.8 units in a 0.016 s frame, still under
/// the 1-unit arrival radius.
/// </summary>
public class uiPathMovement : MonoBehaviour
{
    private const string soundPrefs = "soprefs";

    public bool moveInLoop;

    float speed = 50f;

    bool smoothRotation;

    float smoothnessOfRotation;

    bool waitOnPoints;

    GameObject cameraGameObject;

    GameObject gamePlayPanel;

    GameObject demoPanel;

    GameObject demoGameObject;

    GameObject levelPath;

    public GameObject pathGameObject;

    public Transform[] points;

    public Transform nextPoint;

    bool isMoving;

    float distance;

    int i;

    void Start()
    {
        points = System.Array.FindAll(pathGameObject.transform.GetComponent<Transform>().gameObject.GetComponentsInChildren<Transform>(), point => point != pathGameObject.transform);

        transform.position = points[0].transform.position;

        nextPoint = points[0].transform;

        speed = 50f;
    }

    void Update()
    {
        if (isMoving == true)
        {
            moveForward();
        }
        distance = calculateDistance();

        if (distance < 1f)
        {
            changingNextPoint();
        }
    }

    void moveForward()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);

        if (smoothRotation == true)
        {
            Quaternion targetRot = Quaternion.LookRotation(nextPoint.transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * smoothnessOfRotation);

        }
        else
        {
            transform.LookAt(nextPoint.position);
        }
    }

    float calculateDistance()
    {
        float distance = Vector3.Distance(transform.position, nextPoint.position);
        return distance;
    }

    void changingNextPoint()
    {
        if (i < points.Length)
        {

            isMoving = false;

            nextPoint = points[i].transform;

            i++;

            if (waitOnPoints == true)
            {
                Invoke("movingStart", 2f);
            }
            else
            {
                movingStart();
            }
        }
        else
        {

            isMoving = false;

            if (moveInLoop == true)
            {
                i = 0;
                if (waitOnPoints == true)
                {
                    Invoke("movingStart", 2f);
                }
                else
                {
                    movingStart();
                }

            }

        }
    }

    void movingStart()
    {
        isMoving = true;
    }


}
