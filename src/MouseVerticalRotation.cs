using UnityEngine;

public class MouseVerticalRotation : MonoBehaviour
{
    public float cameraVerticalClamp = 80f; //Constraints how far u can look up or down
    public float rotationModifier = 1.0f;

    private float mouseAxis;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        mouseAxis = Input.GetAxisRaw("Mouse Y");
        PlayerRotate();
    }


    private void PlayerRotate()
    {
        transform.Rotate(Vector3.left * mouseAxis * rotationModifier); // Does rotation where the player axis is the axis of rotation

        // eulerAngles.x is 0 to 360; values above clamp+30 mean looking up, stored near 360.
        if (transform.eulerAngles.x > cameraVerticalClamp + 30) //Stops rotation when u get to end of defined clamp
        {
            // With a clamp of 80, an upward pitch is kept between 280 and 360.
            transform.localRotation = Quaternion.Euler(Mathf.Clamp(transform.eulerAngles.x, 360 - cameraVerticalClamp, 360f), 0f, 0f); // Clamps the vertical rotation to a limited amount decided by !

        }
        else
        {
            transform.localRotation = Quaternion.Euler(Mathf.Clamp(transform.eulerAngles.x, 0f, cameraVerticalClamp), 0f, 0f); // Clamps the vertical rotation to a limited amount decided by !
        }
    }
}
