using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Sprite[] HeartSprites;
    public Image HeartUI;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        try
        {
            // Health indexes the heart sprites directly; an out-of-range value keeps the previous
            // sprite.
            HeartUI.sprite = HeartSprites[GameManager.Instance.playerHealth];
        }
        catch
        {
            print("Heart:5:Max");
        }
    }
}
