/*
 * Shared game state that survives scene loads: it holds the respawn point, health and coin count.
 * Player updates the respawn point, and damage, pickup and coin scripts call into it through
 * Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Vector2 SpawnPointPosition;
    public Player player;
    public Text Cointext;
    public int coinsGame;
    Vector2 orginallyCoin;
    public AudioClip Spawn;

    [HideInInspector]
    public int playerHealth = 5;
    public static GameManager Instance
    {
        get {return _instance;}
    }

    private static GameManager _instance;

    // Start is called before the first frame update
    void Start()
    {
        // Instance stays null until this Start runs, so other scripts calling it earlier would
        // fail.
        _instance = this;
        SpawnPointPosition = new Vector2(-0.3f ,-4.582f);
        player = GameObject.FindWithTag("Player").GetComponent<Player>();
        Cointext.text = "0";
        DontDestroyOnLoad(gameObject.transform);//继续保留值，切换后并不被销毁
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// This object's collider works as a kill zone: the player is sent back to the last respawn
    /// point, and anything else is destroyed.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            //回到上一个检查点
            collision.gameObject.transform.position = Instance.SpawnPointPosition;
            AudioManager.Instance.PlayMusic(Spawn);
            print(collision.gameObject.tag);
        }
        else
        {
            Destroy(collision.gameObject);
        }
    }

    public void TakeDamage(int amount)
    {
        // Health is only added to or subtracted from; HUD uses the value as a sprite index.
        playerHealth -= amount;
    }
    public void AddHealth(int amount)
    {
        playerHealth += amount;
    }
    public void AddCoins()
    {
        coinsGame += 1;
        Cointext.text = coinsGame.ToString();
        // The coin count is copied into the player, which keeps it across the scene change.
        player.coinsPlayer = coinsGame;
    }
}
