using UnityEngine;

public class SpacebarJump : MonoBehaviour
{
    public float jumpForce = 10.0f;

    private Rigidbody rbSelf;

    private bool isGrounded = true;
    private bool isJumping;
    // Start is called before the first frame update
    void Start()
    {
        rbSelf = GetComponent<Rigidbody>();
        
    }

    void OnDisable()
    {
        // Cleared so the object cannot jump right after re-enabling until it touches ground again.
        isGrounded = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Jump") && isGrounded)
        {
            rbSelf.velocity = new Vector3(rbSelf.velocity.x, jumpForce, rbSelf.velocity.z);
            isJumping = true;
        }

        if(isGrounded && !isJumping)
        {
            // Clamps y to [-10, 0] while grounded; any upward velocity becomes zero.
            rbSelf.velocity = new Vector3(rbSelf.velocity.x, Mathf.Clamp(rbSelf.velocity.y, -10f, 0f), rbSelf.velocity.z);
            //constraints downwards velocity
        } else if (rbSelf.velocity.y < 0)
        {
            // Jumping ends once falling starts, so the ground clamp applies again on landing.
            isJumping = false;
        }

    }

    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Ground"))
        {
            isGrounded = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Ground"))
        {
            isGrounded = false;
        }
    }

    
}
