/*
 * Turns this object like a look camera, using the first touch's movement, or the mouse axes when
 * there is no touch. Pitch and yaw accumulate across frames, and pitch is clamped to between -80
 * and 80 degrees.
 */
using UnityEngine;

public class Touch_Custom : MonoBehaviour {

    private float pitch; //Vertical
    private float yaw; //Horizontal
    public float rotation_speed = 10f;
    /// <summary>
    /// Multiplies both the vertical and the horizontal deltas, so a value of -1 inverts both axes.
    /// </summary>
    public int invert_pitch = 1;
    

    Quaternion rot_val = Quaternion.Euler(Vector3.zero);

    void Update () {
        if (Input.touchCount > 0)
        {
            ONTouchMovedAnywhare();
        }
        else
        {
            ONMouse();
        }
    }

	void ONTouchMovedAnywhare () {

        pitch -= Input.GetTouch(0).deltaPosition.y * rotation_speed * invert_pitch * Time.deltaTime;
        yaw -= Input.GetTouch(0).deltaPosition.x * rotation_speed * invert_pitch * Time.deltaTime;


        pitch = Mathf.Clamp(pitch, -80, 80);
        // Applying -yaw cancels the subtraction above, so a positive horizontal delta raises the y
        // angle.
        transform.eulerAngles = new Vector3(pitch, -yaw, 0.0f);
	}

    void ONMouse()
    {
        pitch -= Input.GetAxis("Mouse Y") * rotation_speed * invert_pitch * Time.deltaTime;
        yaw -= Input.GetAxis("Mouse X") * rotation_speed * invert_pitch * Time.deltaTime;

        pitch = Mathf.Clamp(pitch, -80, 80);
        transform.eulerAngles = new Vector3(pitch, -yaw, 0.0f);

    }

}
