/*
 * Spins its object about the vertical axis and eases it toward one of two targets; entering a
 * trigger named Up or Down flips movingUp, so the object bobs between them.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public Transform upArrow;
    public Transform downArrow;

    public bool movingUp;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * 100);
       
        if (movingUp == true)
        {
            // Moves 10% of the remaining gap each frame, so the speed depends on frame rate.
            transform.position = Vector3.Lerp(transform.position, upArrow.transform.position, 0.1f);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, downArrow.transform.position, 0.1f);
         
        }
    }

    void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.name == "Up")
        {
            movingUp = false;
        }
        if (C.gameObject.name == "Down")
        {
            movingUp = true;
        }
    }
}
