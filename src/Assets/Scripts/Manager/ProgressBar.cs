using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public static ProgressBar Instance
    {
        get { return _instance; }
    }


    private static ProgressBar _instance;

    public Slider slider;
    /// <summary>
    /// Each checkpoint adds 0.166, so six checkpoints add 0.996.
    /// </summary>
    float progressValue = 0.166f;
    // Start is called before the first frame update
    void Start()
    {
        print("1");
        slider.gameObject.SetActive(false);
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ShowBar()
    {
        slider.value += progressValue;
        slider.gameObject.SetActive(true);
        // Each call schedules its own hide, so an earlier call can hide the bar sooner than three
        // seconds.
        Invoke("HideBar", 3f);
    }
    public void HideBar()
    {
        slider.gameObject.SetActive(false);
    }
}
