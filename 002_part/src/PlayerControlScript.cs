using UnityEngine;
//animator
[RequireComponent(typeof(Animator))]
//capsule
[RequireComponent(typeof(CapsuleCollider))]
//rigidbody
[RequireComponent(typeof(Rigidbody))]
public class PlayerControlScript : MonoBehaviour {
    private Animator anim;
    private Camera _mainCamera;
    private AnimatorStateInfo currentBaseState;
    private AnimatorStateInfo layer2CurrentState;
    public bool StopAnimation {
        get;
        private set;
    }

    // Use this for initialization
    void Start() {
        anim = GetComponent<Animator>();
        _mainCamera = Camera.main;

        // Layer 1 is given full weight only when the animator has exactly two layers.
        if (anim.layerCount == 2) {
            anim.SetLayerWeight(1, 1);
        }
        anim.SetFloat("Speed", 0);
        anim.SetFloat("Direction", 0);
        anim.speed = animSpeed;

        // The enemy idles for 5 s, then walks for 20 s, then idles for 5 s again, and this cycle
        // repeats.
        curretTimeIdle = 5;
    }

    /// <summary>
    /// The first hit freezes both the movement and the idle/walk timer for good, because nothing
    /// ever clears StopAnimation, and counts the enemy dead.
    /// </summary>
    public void StopAnimator(CollisionDetectorScript.HitInfo hit) {
        if (StopAnimation) {
            return;
        }
        StopAnimation = true;
        Level.SetDead(transform, hit.RaycastHit.transform.name, _mainCamera.transform.position);
    }

    /// <summary>
    /// Level.StopSniper ends the battle: the enemy stops where it is.
    /// </summary>
    void Pause(bool isPause) {
        StopAnimation |= isPause;
    }

    public float meshMoveSpeed = 1f;
    public float animSpeed = 1f;

    void OnAnimatorMove() {
        if (StopAnimation) {
            return;
        }
        if (curretTimeRun > 0) {
            float speed = anim.GetFloat("Speed");
            // Root motion is replaced by moving along the forward direction at the animator's
            // Speed times meshMoveSpeed. This happens only during the walk phase.
            transform.position = transform.position + (speed * this.meshMoveSpeed * Time.deltaTime * transform.forward);
        }
    }

    private float curretTimeRun;
    private float curretTimeIdle;

    void Update() {
        if (StopAnimation) {
            return;
        }
        if (curretTimeRun > 0) {
            curretTimeRun -= Time.deltaTime;
            if (curretTimeRun <= 0) {
                anim.SetFloat("Speed", 0);
                // Direction 1 with Speed 0 selects the idle state in the animator. Setting
                // Direction back to 0 resumes walking.
                anim.SetFloat("Direction", 1);

                curretTimeIdle = 5;

                anim.speed = animSpeed;
            }
        }

        if (curretTimeIdle > 0) {
            curretTimeIdle -= Time.deltaTime;
            if (curretTimeIdle <= 0) {
                anim.SetFloat("Speed", 1);
                anim.SetFloat("Direction", 0);
                anim.speed = animSpeed;

                curretTimeRun = 20;
            }
        }
    }

    // Update is called once per frame
    void FixedUpdate() {

    }
}
