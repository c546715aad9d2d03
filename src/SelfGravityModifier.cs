/*
 * Adds extra gravity to the Rigidbody: while falling, scaled by GravityModifier.y, and, when
 * jumpHeightControlled is set, while rising without Jump held, scaled by GravityModifier.x.
 */
using UnityEngine;

public class SelfGravityModifier : MonoBehaviour
{
    public Vector2 GravityModifier = new Vector2(2.0f, 2.5f);
    public bool jumpHeightControlled;

    private Rigidbody rbSelf;
    // Start is called before the first frame update
    void Start()
    {
        rbSelf = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if(rbSelf.velocity.y < 0)
        {
            // One is subtracted because normal gravity still applies; with 2.5 and gravity -9.81,
            // about 14.7 extra is added per second, 2.5 times normal overall.
            rbSelf.velocity += Vector3.up * Physics.gravity.y * (GravityModifier.y - 1) * Time.deltaTime;
        }
        else if (jumpHeightControlled && rbSelf.velocity.y > 0 && !Input.GetButton("Jump"))
        {
            rbSelf.velocity += Vector3.up * Physics.gravity.y * (GravityModifier.x - 1) * Time.deltaTime;
        }
    }
}
