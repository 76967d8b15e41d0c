/*
 * Runs the main menu: a full-screen background with a play button and toggles for the "Sound",
 * "Title" and "Slide" preferences, each stored in PlayerPrefs as 0 or 1. Its public main_ flag is
 * shared with ImageControl, which does nothing while it is true. Play clears main_ and hides the
 * ad banner. Escape from the viewer sets main_ again and shows the banner, while Escape on the
 * menu quits. A Sound value of 0 means this object's audio plays, both at start and after
 * toggling.
 */
using UnityEngine;

public class MainUI : MonoBehaviour {

    public GUIStyle play_;
    public GUIStyle sound_on;
    public GUIStyle sound_off;
    public GUIStyle capt_on;
    public GUIStyle capt_off;
    public GUIStyle slide_on;
    public GUIStyle slide_off;
    public GUIStyle auto_on;
    public GUIStyle auto_off;

    public Texture bg;
	
    /// <summary>
    /// Starts true so the menu shows first and the image viewer waits.
    /// </summary>
    public bool main_ = true;
 
    private int Swidth = 1280;
    private int Sheight = 800;
 

	void Start () {
        // Keeps the screen on.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            audio.Play();
        }
	}
	

	void Update () {

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (main_)
                Application.Quit();
            else{
                main_ = true;
                AdsManager.SharedObject().ShowBanner();
            }
		}
	}

    void OnGUI()
    {

        if (!main_)
            return;

        // Just call this somewhere to enable auto resizing
        AutoResize(Swidth, Sheight);

		GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), bg);

        // x = 640 - 425 = 215; the sound button follows at 537 and the caption button at 873, all
        // 227 wide and 120 above the bottom.
        if(GUI.Button(new Rect(Swidth/2 - 250 - 50 - 125,Sheight-120, 227, 80), string.Empty,  play_))
        {
            main_ = false;
            AdsManager.SharedObject().HideBanner();
        }

        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            if (GUI.Button(new Rect(Swidth / 2 - 103, Sheight - 120, 227, 80), string.Empty, sound_on))
            {
                audio.Stop();
                PlayerPrefs.SetInt("Sound", 1);
            }
        }
        else
        {
            if (GUI.Button(new Rect(Swidth / 2 - 103, Sheight - 120, 227, 80), string.Empty, sound_off))
            {
                audio.Play();
                PlayerPrefs.SetInt("Sound", 0);
            }
        }

        // While Title is 0, ImageControl draws captions under the images.
        if (PlayerPrefs.GetInt("Title", 0) == 0)
        {
            if (GUI.Button(new Rect(Swidth / 2 + 120 + 113, Sheight - 120, 227, 80), string.Empty, capt_on))
                PlayerPrefs.SetInt("Title", 1);
        }
        else
        {
            if (GUI.Button(new Rect(Swidth / 2 + 120 + 113, Sheight - 120, 227, 80), string.Empty, capt_off))
                PlayerPrefs.SetInt("Title", 0);
        }

        // Slide defaults to 1 here and in ImageControl, so the slideshow stays off until it is
        // toggled to 0.
        if (PlayerPrefs.GetInt("Slide", 1) == 0)
        {
            if (GUI.Button(new Rect(Swidth - 184 - 10, Sheight / 2 - 120, 184, 121), string.Empty, slide_on))
                PlayerPrefs.SetInt("Slide", 1);
        }
        else
        {
            if (GUI.Button(new Rect(Swidth - 184 - 10, Sheight / 2 - 120, 184, 121), string.Empty, slide_off))
                PlayerPrefs.SetInt("Slide", 0);
        }
    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2((float)Screen.width / (float)screenWidth, (float)Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
    }

}
