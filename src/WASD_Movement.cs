/*
 * Reads raw axis input each frame in Update and applies it in FixedUpdate by overwriting the
 * Rigidbody's horizontal velocity while keeping its vertical velocity, so jumps and gravity carry
 * on. worldTransform selects movement along this object's facing or along fixed world axes.
 * Backward input uses backMovement in place of forwardMovement.
 */
using UnityEngine;

public class WASD_Movement : MonoBehaviour
{
    public bool worldTransform = true;

    public float forwardMovement = 10.0f;
    public float sideMovement = 7.5f;
    public float backMovement = 7.5f;

    private Vector2 wasdAxis = Vector2.zero;

    private Rigidbody rbSelf;
    // Start is called before the first frame update
    void Start()
    {
        rbSelf = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        wasdAxis.x = Input.GetAxisRaw("Horizontal");//Left is negative, right is postive
        wasdAxis.y = Input.GetAxisRaw("Vertical");
    }
    void FixedUpdate()
    {
        if(!worldTransform)
        {
            PlayerMoveLocal();
        } else if (worldTransform)
        {
            PlayerMoveWorld();
        }
    }

    private void PlayerMoveLocal()
    {
        Vector3 forwardMovement = this.transform.forward * wasdAxis.y * this.forwardMovement;
        Vector3 sideMovement = this.transform.right * wasdAxis.x * this.sideMovement;

        // Example: W gives y 1 and speed 10 along forward; S gives y -1 and -7.5 along forward.
        if (wasdAxis.y < 0)
        {
            forwardMovement = this.transform.forward * wasdAxis.y * this.backMovement;
        }

        // Diagonals are not normalized: W plus D with defaults gives a speed of 12.5, the square
        // root of 100 plus 56.25.
        Vector3 moveDir = forwardMovement + sideMovement;

        this.rbSelf.velocity = new Vector3(moveDir.x, rbSelf.velocity.y, moveDir.z);
        //any movement updated during the velocity to keep jump force remaining the same
    }

    private void PlayerMoveWorld()
    {
        Vector3 forwardMovement =  Vector3.forward * wasdAxis.y * this.forwardMovement;
        Vector3 sideMovement = Vector3.right * wasdAxis.x * this.sideMovement;

        if (wasdAxis.y < 0)
        {
            forwardMovement = Vector3.forward * wasdAxis.y * this.backMovement;
        }

        Vector3 moveDir = forwardMovement + sideMovement;

        // Both x and z are negated, so forward input moves toward world -z and right input toward
        // world -x.
        this.rbSelf.velocity = new Vector3(-moveDir.x, rbSelf.velocity.y, -moveDir.z);
    }
}
