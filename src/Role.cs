/*
 * Drives a Rigidbody player that jumps only while grounded and alive, lands on ground or cube
 * triggers, and dies when it collides with a moving cube. Init or Revive must run before Jump,
 * because they set the jump speed, which is zero until then. A trigger touch on a moving cube
 * stops and scores it, while a solid collision with one ends the game.
 */
using UnityEngine;
using DG.Tweening;

public class Role : MonoBehaviour
{
    public EyeAnim eyeAnim;

    private Rigidbody body;
    private float vel = 0;

    bool isOnGround = true;
    bool isAlive = true;

    float MaxJumpHeight = 2.5f;

    private void Awake()
    {
        body = this.gameObject.GetComponent<Rigidbody>();
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Init()
    {
        isOnGround = true;
        isAlive = true;
        body.freezeRotation = true;
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
        // Launch speed from v = sqrt(2gh): with gravity -9.81 and height 2.5, vel is about 7.0, so
        // the body rises about 2.5 units.
        vel = Mathf.Sqrt(-2.0f * Physics.gravity.y * MaxJumpHeight);
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
    }

    public void Revive(int layer)
    {
        isOnGround = true;
        isAlive = true;
        body.freezeRotation = true;
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
        vel = Mathf.Sqrt(-2.0f * Physics.gravity.y * MaxJumpHeight);
        // Puts the body one unit up per layer, so layer 3 starts at local y 3.
        transform.localPosition = Vector3.up * layer;
        transform.localEulerAngles = Vector3.zero;
    }

    public void Jump()
    {
        if (isOnGround && isAlive)
        {
            isOnGround = false;
            // VelocityChange adds vel directly, whatever the body's mass.
            body.AddForce(Vector3.up * vel, ForceMode.VelocityChange);
            eyeAnim.ActionEye();
            SoundMgr.Instance.PlayJumpSound();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isAlive && other.gameObject.layer == LayerMask.NameToLayer("CubeObj"))
        {
            // Expects the cube collider to sit on a child of the CubeObj object.
            CubeObj tmpCube = other.transform.parent.GetComponent<CubeObj>();

            if (tmpCube.IsMoving())
            {
                tmpCube.Stop();

                GamePlay.Instance.CheckPerfect(tmpCube);

                GamePlay.Instance.cameraMover.MoveUp(1.0f);
            }

            isOnGround = true;
        }
        else if(isAlive && other.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {

            isOnGround = true;
        }
        Debug.Log("OnTriggerEnter");
    }

    private void OnTriggerExit(Collider other)
    {
        
    }

    private void OnTriggerStay(Collider other)
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("OnCollisionEnter");
        if (isAlive && collision.gameObject.layer == LayerMask.NameToLayer("CubeObj"))
        {
            CubeObj tmpCube = collision.transform.parent.GetComponent<CubeObj>();

            if (tmpCube.IsMoving())
            {
                tmpCube.Stop();

                // Unfreezing rotation lets the knockback along the contact normal spin the body.
                body.freezeRotation = false;
                body.AddForce(collision.contacts[0].normal * 800f, ForceMode.Impulse);

                // Clearing isAlive blocks any later jumps, landings and repeated deaths.
                isAlive = false;
                GamePlay.Instance.GameEnd();


                SoundMgr.Instance.PlayDeathSound();
            }
        }
    }
}
