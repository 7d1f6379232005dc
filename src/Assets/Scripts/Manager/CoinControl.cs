using UnityEngine;

public class CoinControl : MonoBehaviour
{
    public AudioClip Collect;
    public Player player;
    // Start is called before the first frame update
    void Start()
    {
        // Found by object name, so the player object must be named "Player".
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Turns one degree about y each frame, so spin speed follows frame rate.
        transform.Rotate(new Vector3(0, 1, 0));
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
      
            if (collision.gameObject.tag == "Player")
            {
                AudioManager.Instance.PlayMusic(Collect);
                GameManager.Instance.AddCoins();
                Destroy(gameObject);
            }
    }
}
