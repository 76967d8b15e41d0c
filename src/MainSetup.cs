/*
 * Draws a settings screen over a background texture, with toggle buttons for the "DualView",
 * "Gyro" and "Audio" preferences and a start button. On each OnGUI pass, every toggle reads its
 * PlayerPrefs key and shows the on or off style for the stored 0 or 1. Start hides the screen by
 * clearing main_bool and enables Cam2 when DualView is 0, otherwise Cam1. Escape quits while the
 * screen shows. After start, Escape reloads the current scene, which recreates this object with
 * main_bool true again.
 */
using UnityEngine;

public class MainSetup : MonoBehaviour {

	public Texture bg;

    public GUIStyle gyro_on;
    public GUIStyle gyro_off;
    public GUIStyle dual_on;
    public GUIStyle dual_off;
    public GUIStyle audio_on;
    public GUIStyle audio_off;

    public GUIStyle start;
    public GUIStyle info_;

    public GameObject Cam2;
    public GameObject Cam1;

    private int Swidth = 1280;
    private int Sheight = 800;

    /// <summary>
    /// True while the settings screen is shown; OnGUI draws nothing once it is false.
    /// </summary>
    private bool main_bool = true;

	void Start () {
            
	}
	

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!main_bool){
                Application.LoadLevel(Application.loadedLevel);
            }else{
                Application.Quit();
            }
        }
	}

    void OnGUI()
    {

        if (!main_bool)
            return;

        // Just call this somewhere to enable auto resizing
        AutoResize(Swidth, Sheight);

		GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), bg);

        // A stored value other than 0 or 1 matches neither branch, so no button is drawn.
        if (PlayerPrefs.GetInt("DualView", 0) == 0)
        {
            // x = 640 - 340 - 100 = 200, so this button and the audio button share a left edge,
            // while the gyro and info buttons start at 740.
            if (GUI.Button(new Rect(Swidth / 2 - 340 - 100, 260, 340, 135), string.Empty, dual_on))
                PlayerPrefs.SetInt("DualView", 1);
        }
        else if (PlayerPrefs.GetInt("DualView", 0) == 1)
        {
            if (GUI.Button(new Rect(Swidth / 2 - 340 - 100, 260, 340, 135), string.Empty, dual_off))
                PlayerPrefs.SetInt("DualView", 0);
        }

        if (PlayerPrefs.GetInt("Gyro", 0) == 0)
        {
            if (GUI.Button(new Rect(Swidth / 2 + 100, 260, 248, 135), string.Empty, gyro_on))
                PlayerPrefs.SetInt("Gyro", 1);
        }
        else if (PlayerPrefs.GetInt("Gyro", 0) == 1)
        {
            if (GUI.Button(new Rect(Swidth / 2 + 100, 260, 248, 135), string.Empty, gyro_off))
                PlayerPrefs.SetInt("Gyro", 0);
        }

        if (PlayerPrefs.GetInt("Audio", 0) == 0)
        {
            if (GUI.Button(new Rect(Swidth / 2 - 340 - 100, 435, 507, 135), string.Empty, audio_on))
                PlayerPrefs.SetInt("Audio", 1);
        }
        else if (PlayerPrefs.GetInt("Audio", 0) == 1)
        {
            if (GUI.Button(new Rect(Swidth / 2 - 340 - 100, 435, 507, 135), string.Empty, audio_off))
                PlayerPrefs.SetInt("Audio", 0);
        }

        if (GUI.Button(new Rect(Swidth / 2 + 100, 435, 372, 135), string.Empty, info_))
        {
        }

        // x = 640 - 232 = 408 centres the 465-wide button, and y = 800 - 138 = 662 leaves 30 units
        // below it.
        if (GUI.Button(new Rect(Swidth / 2 - 232, Sheight - 108 - 30, 465, 108), string.Empty, start))
        {
            main_bool = false;
            // With the default DualView of 0, Cam2 is the camera that gets enabled.
            if (PlayerPrefs.GetInt("DualView", 0) == 0)
            {
                Cam2.SetActive(true);
                Cam1.SetActive(false);
            }
            else
            {
                Cam2.SetActive(false);
                Cam1.SetActive(true);
            }
        }

    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2((float)Screen.width / (float)screenWidth, (float)Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
    }
}
