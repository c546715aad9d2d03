/*
 * On the frame A or D is pressed, snaps this object's yaw to 90 or -90 degrees, with pitch and
 * roll zero.
 */
using UnityEngine;

public class AD_Rotation : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            transform.eulerAngles = new Vector3(0f,90f);
        }

        else if (Input.GetKeyDown(KeyCode.D))
        {
            transform.eulerAngles = new Vector3(0f,-90f);
        }
    }
}
