/*
 * Start button handler: loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{


    public void StartButton()
    {
        Application.LoadLevel(1);
    }
}
