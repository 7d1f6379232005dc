/*
 * Runs the player character. Update reads keys to set horizontal speed and jumps, while
 * FixedUpdate refreshes the ground check and, after a backpack pickup, pushes the player upward
 * while C is held. Trigger contacts move GameManager's respawn point and advance ProgressBar, load
 * scene 2, or switch flying on and off. It needs AudioManager.Instance and GameManager.Instance to
 * be set before the first contact or key press.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float jumpHeight;
    public float moveSpeed;


    public float smoothing = 3f;

    //感知地面
    public Transform groundCheck;
    public float groundCheckRadius;
    public LayerMask whatIsGround;
    private bool grounded;

    //背包模式
    public Sprite backpackMode;
    public float flySpeed = 15f;
    public bool isBackpackMode = false;
    public Sprite normalMode;

    public AudioClip PlayerJump;
    public AudioClip Backpack;
    public AudioClip BouncyGround;


    public int coinsPlayer;

    private Rigidbody2D rig;
    // Start is called before the first frame update
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        print("coinsPlayer:" + coinsPlayer);
        DontDestroyOnLoad(gameObject.transform);
    }
    private void FixedUpdate()
    {

        // grounded is written here each physics step and read in Update, so jumping uses the
        // latest physics result.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, whatIsGround);
        //背包

        if (Input.GetKey(KeyCode.C) && isBackpackMode)
        {
            print("1");
            AudioManager.Instance.PlayMusic(Backpack);
            // Gravity is turned off and an upward force is added every physics step while C is
            // held, so the player keeps speeding up until StopFlying restores gravity.
            rig.isKinematic = false;
            rig.gravityScale = 0;
            rig.AddForce(new Vector2(0, flySpeed * 1));
        }
    }
    // Update is called once per frame
    void Update()
    {
        
        // Holding Space sets the upward speed again on every frame the ground circle still
        // overlaps, not only on the first press.
        if (grounded && Input.GetKey(KeyCode.Space))
        {
           rig.velocity = new Vector2(rig.velocity.x,jumpHeight);//垂直跳跃方向速度的设定值*方向
            AudioManager.Instance.PlayMusic(PlayerJump);
        }
        if (Input.GetKey(KeyCode.D))
        {
            rig.velocity = new Vector2(moveSpeed,rig.velocity.y);
        }
        // If A and D are both held, A wins because it runs last; with neither held, horizontal
        // speed is left as it was.
        if (Input.GetKey(KeyCode.A))
        {
            rig.velocity = new Vector2(-moveSpeed, rig.velocity.y);
        }
        if (Input.GetKeyUp(KeyCode.C))
        {
            print("2");
            StopFlying();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Checkpoint" && collision.gameObject.name != "LastCheckPoint")
        {
            print("Player:" + collision.gameObject.tag);
            // The respawn point is placed up and to the left of the checkpoint, e.g. a checkpoint
            // at (10, 2, 0) gives (9, 3); z is dropped by the Vector2 field.
            GameManager.Instance.SpawnPointPosition = collision.gameObject.transform.position + new Vector3(-1f, 1f, 0f);
            ProgressBar.Instance.ShowBar();
        }
        if (collision.gameObject.name == "LastCheckPoint")
        {
            int coinsNow = coinsPlayer;
            // The player object survives this load because of DontDestroyOnLoad in Start.
            Application.LoadLevel(2);
            print("coinsNow:" + coinsNow);
        }
        if(collision.gameObject.name == "Backpack")
        {
            Destroy(collision.gameObject);
            GetComponent<SpriteRenderer>().sprite = backpackMode;
            // Flying is only enabled here, and the pickup is destroyed, so after StopFlying
            // another Backpack object is needed to fly again.
            isBackpackMode = true;
        }
        if(collision.gameObject.name == "BackpackCheck")
        {
            print("123");
            StopFlying();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "BouncyGround")
        {
            AudioManager.Instance.PlayMusic(BouncyGround);
        }
    }
    public void StopFlying()
    {
        // Gravity is set back to 1, not to any earlier value.
        rig.gravityScale = 1;
        rig.AddForce(new Vector2(0,0));
        isBackpackMode = false;
        GetComponent<SpriteRenderer>().sprite = normalMode;
    }
}
