/*
 * Free-flying camera controller. W/S, A/D and Q/E move it along its own forward, right and up axes
 * at speed units per second. Holding the right mouse button rotates it with the mouse. At the end
 * of every frame its position is clamped into a box. The yaw and pitch in x and y are seeded from
 * the starting rotation so the first drag does not snap.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    private float x = 0.0F;
    private float y = 0.0F;
    [HideInInspector]
    private float xSpeed = 250.0F;
    private float ySpeed = 120.0F;
    private float yMinLimit = -20.0F;
    private float yMaxLimit = 80F;
    public float speed = 1f;
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
    }
    /// <summary>
    /// Wraps the angle by one turn only when it is outside ±360 degrees, then clamps it; with
    /// limits -20..80, an angle of 95 becomes 80.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.W))
        {
            // Passing its own transform makes the offset local, so W follows the view direction.
            gameObject.transform.Translate(new Vector3(0, 0, speed * Time.deltaTime), gameObject.transform);
        }
        if (Input.GetKey(KeyCode.S))
        {
            gameObject.transform.Translate(new Vector3(0, 0, -1 * speed * Time.deltaTime), gameObject.transform);
        }

        if (Input.GetKey(KeyCode.A))
        {
            gameObject.transform.Translate(new Vector3(-1 * speed * Time.deltaTime, 0, 0), gameObject.transform);
        }
        if (Input.GetKey(KeyCode.D))
        {
            gameObject.transform.Translate(new Vector3(Time.deltaTime * speed, 0, 0), gameObject.transform);
        }
        if (Input.GetKey(KeyCode.Q))
        {
            gameObject.transform.Translate(new Vector3(0, (Time.deltaTime) * speed, 0), gameObject.transform);
        }
        if (Input.GetKey(KeyCode.E))
        {
            gameObject.transform.Translate(new Vector3(0, -1 * Time.deltaTime * speed, 0), gameObject.transform);
        }
        if (Input.GetMouseButton(1))
        {
            // A Mouse X of 1 adds 1*250*0.02 = 5 degrees of yaw; pitch uses 120, so the same input
            // gives 2.4 degrees.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            // Only pitch is clamped, keeping the view between 20 degrees up and 80 degrees down.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);
            transform.rotation = rotation;
        }
        // Position is kept within 0..100 on x and z and 5..100 on y; for example, an x of -3
        // becomes 0.
        if (transform.position.x <= 0)
        {
            
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
        if (transform.position.x <= 0)
        {

            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
        if (transform.position.y <= 5)
        {

            transform.position = new Vector3(transform.position.x, 5, transform.position.z);
        }
        if (transform.position.z <= 0)
        {

            transform.position = new Vector3(transform.position.x, transform.position.y, 0 );
        }
        if (transform.position.x >= 100)
        {

            transform.position = new Vector3(100, transform.position.y, transform.position.z);
        }
        if (transform.position.y >= 100)
        {

            transform.position = new Vector3(transform.position.x, 100, transform.position.z);
        }
        if (transform.position.z >= 100)
        {
            
            transform.position = new Vector3(transform.position.x, transform.position.y, 100);
        }
	}
}
