/*
 * Persistent listener that saves a screenshot whenever KeyListener reports F12, so F12 must stay
 * in that listener's keys_to_check.
 */
using UnityEngine;
using System;

public class ScreenShotTaker : MonoBehaviour
{
    public const KeyCode CaptureButton = KeyCode.F12;

    [Header("Use F12 to save screenshot in Assets folder")]
    public int ScreenshotSize = 2;
    static ScreenShotTaker instance;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else Destroy(gameObject);
    }

    void Start()
    {

    }

    void OnEnable()
    {
        KeyListener.OnKeyPressed += TakeScreenShot;
    }

    void OnDisable()
    {
        KeyListener.OnKeyPressed -= TakeScreenShot;
    }

    public void TakeScreenShot(KeyCode key)
    {
        if (key == CaptureButton)
        {
            print("Screenshot taken");
            // ScreenshotSize is the supersize factor: 2 on a 1920x1080 screen gives 3840x2160. The
            // name uses only the hour, minute and second.
            Application.CaptureScreenshot("Sccreenshot_" + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second + ".png", ScreenshotSize);
        }
    }
}
