using UnityEngine;

public class EnergyDrink : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            print(collision.gameObject.tag);
            // Adds one health and removes the drink so it is used only once.
            GameManager.Instance.AddHealth(1);
            Destroy(gameObject);
        }
    }
}
