using UnityEngine;

public class ChangeSprite : MonoBehaviour
{
    public SpriteRenderer spr;
    public Sprite changedSprite;
    public AudioClip Damaged;

    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Every player contact swaps the sprite, costs one health and plays the damage clip.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            spr.sprite = changedSprite;
            GameManager.Instance.TakeDamage(1);
            AudioManager.Instance.PlayMusic(Damaged);
        }
    }

}
