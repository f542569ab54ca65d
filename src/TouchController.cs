using UnityEngine;
using ControlFreak2;

public class TouchController : MonoBehaviour {
    public bool canTouch;
    public int touchVal;

    // Use this for initialization
	void Start () {

	}
	
	/// <summary>
	/// Touch state from the touchpad callback; touchVal holds the touch count minus one while
	/// pressed and is 0 when released.
	/// </summary>
	void OnPress ( bool isPressed  ) {
        Debug.Log("::pressed");
        // Set touchpad flag value and count
        if (isPressed)
        {
            canTouch = true;
            touchVal = CF2Input.touchCount - 1;
        }
        else
        {
            canTouch = false;
            touchVal = 0;
        }

	}
}
