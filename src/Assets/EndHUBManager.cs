using UnityEngine;

public class EndHUBManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Quits the built game; in the Unity editor this call does nothing.
    /// </summary>
    public void ExitGame()
    {
        Application.Quit();
    }
}
