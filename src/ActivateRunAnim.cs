using UnityEngine;

public class ActivateRunAnim : MonoBehaviour
{
    public Animator legsController;
    private Rigidbody rbSelf;

    // Start is called before the first frame update
    void Start()
    {
        rbSelf = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        #region Player Moves
        // Only horizontal speed above 1 counts as running, so falling alone does not trigger it.
        if (Mathf.Abs(rbSelf.velocity.x) > 1f || Mathf.Abs(rbSelf.velocity.z) > 1f)
        {
            legsController.SetBool("isMoving", true);
        }
        else
        {
            legsController.SetBool("isMoving", false);
        }
        #endregion
    }
}
