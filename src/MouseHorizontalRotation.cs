using UnityEngine;

public class MouseHorizontalRotation : MonoBehaviour
{
    public float rotationModifier = 1.0f;

    private float mouseAxis;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        mouseAxis = Input.GetAxisRaw("Mouse X");
        PlayerRotate();
    }


    private void PlayerRotate()
    {
        // Raw input with no deltaTime, so the turn amount depends on the frame rate.
        transform.Rotate(Vector3.up * mouseAxis * rotationModifier); // Does rotation where the player axis is the axis of rotation
    }
}
