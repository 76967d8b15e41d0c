/*
 * Shows a sequence of images, decoded from byte assets, as the texture of this object's material.
 * It adds on-screen previous and next buttons, optional captions and an automatic spin-and-advance
 * slideshow. All of it stays idle while MainUI's main_ flag is true. Update rotates the object
 * when the "Slide" preference is 0 and loads the next image, wrapping to the first, after each
 * turn past 320 degrees. OnGUI steps the same index by button, and each swap in either method
 * destroys the old texture before loading a new one.
 */
using UnityEngine;

public class ImageControl : MonoBehaviour {

    /// <summary>
    /// Caption textures share image_'s index, so there must be at least as many as there are
    /// images.
    /// </summary>
    public Texture[] capt_;

    public GUIStyle prev_;
    public GUIStyle next_;

    private int index = 0;

    public MainUI main_;
    public TextAsset[] image_;

    private int Swidth = 1280;
    private int Sheight = 800;

    void Start(){
        Texture2D _tmpTex = new Texture2D(2, 2);
        // LoadImage resizes the 2x2 placeholder to the decoded image's size.
        _tmpTex.LoadImage(image_ [index].bytes);
        gameObject.renderer.material.mainTexture = _tmpTex;
    }

	// Update is called once per frame
	void Update () {

        if (main_.main_) return;

        if (PlayerPrefs.GetInt("Slide", 1) == 0)
        {
            transform.Rotate(0, 10 * Time.deltaTime, 0);

            // At 10 degrees per second this fires about every 32 seconds; resetting the angle to
            // zero restarts the count.
            if (transform.eulerAngles.y > 320)
            {
                transform.eulerAngles = Vector3.zero;
                Destroy(gameObject.renderer.material.mainTexture);
                if (index < image_.Length - 1)
                {
                    index ++;
                    Texture2D _tmpTex = new Texture2D (2, 2);
                    _tmpTex.LoadImage(image_[index].bytes);
                    gameObject.renderer.material.mainTexture = _tmpTex;
                }
                else
                {
                    index = 0;
                    Texture2D _tmpTex = new Texture2D (2, 2);
                    _tmpTex.LoadImage(image_[index].bytes);
                    gameObject.renderer.material.mainTexture = _tmpTex;
                }
            }
        }
	}

    void OnGUI()
    {

        if (main_.main_) return;

        AutoResize(Swidth, Sheight);

        if (index > 0)
        {
            // The 135-high button is vertically centred on the 800-high layout: 800 / 2 - 67 =
            // 333.
            if (GUI.Button(new Rect(0, Sheight / 2 - 67, 126, 135), string.Empty, prev_))
            {
                index --;
                Destroy(gameObject.renderer.material.mainTexture);
                Texture2D _tmpTex = new Texture2D(2, 2);
                _tmpTex.LoadImage(image_ [index].bytes);
                gameObject.renderer.material.mainTexture = _tmpTex;
            }
        }
        if (index < image_.Length - 1)
        {
            if (GUI.Button(new Rect(Swidth - 126, Sheight / 2 - 67, 126, 135), string.Empty, next_))
            {
                index ++;
                Destroy(gameObject.renderer.material.mainTexture);
                Texture2D _tmpTex = new Texture2D(2, 2);
                _tmpTex.LoadImage(image_[index].bytes);
                gameObject.renderer.material.mainTexture = _tmpTex;
            }
        }

        if (PlayerPrefs.GetInt("Title", 0) == 0)
        {
            // Centres the caption horizontally and places it 20 units above the bottom edge.
            GUI.DrawTexture(new Rect(Swidth / 2 - capt_[index].width / 2, Sheight - capt_[index].height - 20, capt_[index].width, capt_ [index].height), capt_[index]);
        }
    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        // Maps the 1280x800 design layout onto the real screen; for example, a 1920x1080 screen
        // gives a scale of (1.5, 1.35).
        Vector2 resizeRatio = new Vector2((float)Screen.width / (float)screenWidth, (float)Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
    }
}
