/*
 * Shows a panorama viewer that reads a JSON array of images with hotspots, puts the first image's
 * texture on Viewer and starts its background audio. Every frame ScanningNearPoint matches the
 * view direction against each hotspot's angle from GetAngle, then places and shows that hotspot's
 * option icons. When the Gyro preference is 0, looking at an icon for over 2 seconds triggers it.
 * Otherwise a click triggers it. An icon either plays commentary on this object's audio source,
 * shows info text, or moves to another image. Commentary pauses the audio on the Main-tagged
 * object, which resumes afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class findngle : MonoBehaviour {
	public GameObject Viewer;
	public string jason;
	public static Image [] img;
	private int indx;

	public Texture cross_air;

	private int Swidth = 1280;
	private int Sheight = 800;

	public bool cross = false;

	public GameObject options;
	public GameObject sprite;
	public GameObject[] op_icons;

	public Sprite resume_tex;
	public Sprite play_tex;

	private float timer = 0;
	private float info_timer = 0;
	private float exit_timer = 0;
	
	private string info = "";
	public GUIStyle info_style;
	public GUIStyle exit_style;
	
	private bool active = false;
	private Imageinfo shown;
	
	private bool play_bool = false; 
	private bool pause_audio = false;
	private float commentary_timer = 0;

	private GameObject main;

	void Start () {
		jason = jason.Replace("\n",string.Empty);
		Debug.Log(jason);

		// img is static, so every instance shares it. indx selects the current image.
		img = JsonReader.Deserialize<Image[]>(jason);

		main = GameObject.FindWithTag("Main");

		StartCoroutine(StartAudio());
		StartCoroutine(Load1stImage());
	}

	IEnumerator StartAudio(){
		// An Audio value of "null" marks an image without background audio. The Audio preference
		// must be 0 for playback. main is assigned before this coroutine starts.
		if(!img[indx].Audio.Equals("null") && PlayerPrefs.GetInt("Audio",0) == 0){
			AudioClip clip = Resources.Load("Audio/"+img[indx].Audio) as AudioClip;
			yield return new WaitForSeconds(0.2f);
			main.audio.clip = clip;
			main.audio.Play ();
		}
	}

	IEnumerator Load1stImage(){
		indx = 0;
		Texture newPlace = Resources.Load("Images/"+img[indx].ImgName) as Texture;
		yield return new WaitForSeconds(0.2f);
		Viewer.renderer.material.mainTexture = newPlace;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The scan runs in every mode, so icons and crosshair follow the view. curIndex stays 0
		// when no point is in range.
		int curIndex = ScanningNearPoint();
		if(PlayerPrefs.GetInt("Gyro", 0) == 0){
		Debug.DrawRay(transform.position, gameObject.transform.TransformDirection(Vector3.forward)*100, Color.green);
		 
		RaycastHit hit;

		Physics.Raycast( transform.position, gameObject.transform.TransformDirection(Vector3.forward), out hit, 100);

			if(hit.transform != null){

				Debug.Log(hit.collider.gameObject.name);

				if(hit.collider.gameObject.name.Equals("audio")){

					// Each frame on the same icon adds deltaTime. Past 2 seconds (about 121 frames
					// at 60 fps) the action fires and the timer restarts, so a steady gaze repeats
					// it every 2 seconds. Until then the sprite sits on the gazed icon.
					timer += Time.deltaTime;

					if(timer > 2){
						timer = 0;
						StartCoroutine(LoadAndPlayAudio(curIndex));
					}else{
						sprite.SetActive(true);
						sprite.transform.position = op_icons[0].transform.position;
					}

				}else if(hit.collider.gameObject.name.Equals("info")){
					timer += Time.deltaTime;
					
					if(timer > 2){
						timer = 0;
						info_timer = 3;
						info = img[indx].Points[curIndex].Info;
					}else{
						sprite.SetActive(true);
						sprite.transform.position = op_icons[1].transform.position;
					}
				
				}else if(hit.collider.gameObject.name.Equals("move")){
					timer += Time.deltaTime;
					
					if(timer > 2){
						timer = 0;
						StartCoroutine(LoadNextImage(curIndex));
					}else{
						sprite.SetActive(true);
						sprite.transform.position = op_icons[2].transform.position;
					}
				
				}else{
					// Hitting any other collider hides the sprite but keeps the timer, and
					// info_timer does not count down on this path.
					sprite.SetActive(false);
				}
			}
			else{
				timer = 0;
				sprite.SetActive(false);
				if(info_timer > 0)
					info_timer -= Time.deltaTime;
			}
		}
		else if (Input.GetMouseButtonDown(0)) { 

			RaycastHit hit;
			// In this mode a ray is cast only on the frame the button goes down, through the mouse
			// position.
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			Physics.Raycast(ray, out hit );

			if(hit.transform != null){

				Debug.Log(hit.collider.gameObject.name);

				if(hit.collider.gameObject.name.Equals("audio")){
					
					if(timer <= 0){
						timer = 2;
						StartCoroutine(LoadAndPlayAudio(curIndex));
						
					}
					
				}else if(hit.collider.gameObject.name.Equals("info")){
					
					if(timer <= 2){
						timer = 2;
						info_timer = 3;
						info = img[indx].Points[curIndex].Info;
					}
					
				}else if(hit.collider.gameObject.name.Equals("move")){
					
					if(timer <= 0){
						timer = 2;
						StartCoroutine(LoadNextImage(curIndex));
					}
					
				}else{
					sprite.SetActive(false);
				}
			}
			else{
				if(timer > 0)
					timer -= Time.deltaTime;

				sprite.SetActive(false);
				if(info_timer > 0)
					info_timer -= Time.deltaTime;
			}
		 }
		 else{
			// Frames with no click outside Gyro mode reset timer to zero and count the info
			// display down.
			timer = 0;
			sprite.SetActive(false);
			if(info_timer > 0)
				info_timer -= Time.deltaTime;
		 }

		// The first branch restores the play icon on the frame commentary ends. On later frames
		// the second branch waits out commentary_timer (2 seconds) before resuming the background
		// audio.
		if(!audio.isPlaying && play_bool == true){
			op_icons[0].GetComponent<SpriteRenderer>().sprite = play_tex;
			play_bool = false;
		}else if(!audio.isPlaying && !main.audio.isPlaying && pause_audio == true){

			if(commentary_timer > 0){
				commentary_timer -= Time.deltaTime;
			}else{
				main.audio.Play();
				pause_audio = false;
			}
		}
		if(PlayerPrefs.GetInt("DualView", 0) == 0){
			if(Input.GetMouseButtonDown(0)){
				// With DualView 0, any click shows the exit button for 4 seconds.
				exit_timer = 4;
			}
			
			if(exit_timer > 0){
				exit_timer -= Time.deltaTime;
			}
		}

		}
	
	IEnumerator LoadNextImage(int cur){
		// FurtherID names the destination image. The new background clip replaces the old one, or
		// playback stops if the new image has none. The texture is applied after 0.2 seconds, or
		// 0.4 if a clip was started.
		indx = img[indx].Points[cur].FurtherID;
		Texture newPlace = Resources.Load("Images/"+img[indx].ImgName) as Texture;

		if(!img[indx].Audio.Equals("null") && PlayerPrefs.GetInt("Audio",0) == 0){
			AudioClip clip = Resources.Load("Audio/"+img[indx].Audio) as AudioClip;
			yield return new WaitForSeconds(0.2f);
			main.audio.clip = clip;
			main.audio.Play ();
		}else if(img[indx].Audio.Equals("null") && main.audio.isPlaying){
			main.audio.Stop();
		}

		yield return new WaitForSeconds(0.2f);
		Viewer.renderer.material.mainTexture = newPlace;
	}

	void OnGUI(){
		// Layout uses a fixed 1280x800 space. On a 1920x1200 screen the GUI matrix scales by 1.5
		// on both axes.
		AutoResize(Swidth, Sheight);
		if(PlayerPrefs.GetInt("DualView", 0) == 0){
			if(info_timer > 0){
				// Labels are drawn twice, one centred at each quarter point (x 320 and 960). Their
				// top edge is at 800/2-165 = 235.
				GUI.Label(new Rect(Swidth/4-256,Sheight/2-165,512,331),info,info_style);
				GUI.Label(new Rect(Swidth*0.75f-256,Sheight/2-165,512,331),info,info_style);
			}
		}else{
			if(info_timer > 0){
				GUI.Label(new Rect(Swidth/2-256,Sheight/2-165,512,331),info,info_style);
			}
		}
			
		if(PlayerPrefs.GetInt("DualView", 0) == 0 && PlayerPrefs.GetInt("Gyro", 0) == 0 && exit_timer > 0){
			if(GUI.Button(new Rect(Swidth-138,10,128,128),"",exit_style)){
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	
		if(PlayerPrefs.GetInt("DualView", 0) == 0 && cross == true){
		// The crosshair is drawn square, using the texture's width for both sides.
		GUI.DrawTexture(new Rect(Swidth/4f-cross_air.width/2f, Sheight/2-cross_air.width/2, cross_air.width, cross_air.width), cross_air);
        GUI.DrawTexture(new Rect(Swidth*0.75f-cross_air.width/2f, Sheight/2-cross_air.width/2, cross_air.width, cross_air.width), cross_air);
		}
	}

	IEnumerator LoadAndPlayAudio(int curIndex){
		Debug.Log(img[indx].Points[curIndex].Audio);
		AudioClip clip = Resources.Load("Audio/"+img[indx].Points[curIndex].Audio) as AudioClip;
		yield return new WaitForSeconds(0.2f);
			

		// Commentary toggles. If it is idle, the clip plays and the background audio is paused. If
		// it is playing, it stops and the play icon returns.
		if(!audio.isPlaying){
			if(main.audio.isPlaying){
				main.audio.Pause();
				commentary_timer = 2;
				pause_audio = true;
			}

			audio.clip = clip;
			audio.Play ();
			op_icons[0].GetComponent<SpriteRenderer>().sprite = resume_tex;
			play_bool = true;

		}else{
			audio.Stop();
			op_icons[0].GetComponent<SpriteRenderer>().sprite = play_tex;
			play_bool = false;
		}
	}

	public static void AutoResize(int screenWidth, int screenHeight) {
		Vector2 resizeRatio = new Vector2((float)Screen.width / (float)screenWidth,(float)Screen.height/(float)screenHeight);
		// Scales all later GUI drawing so coordinates in the screenWidth by screenHeight space
		// fill the real screen.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
	}

	int ScanningNearPoint(){
		// The first point within 40 degrees on both axes wins, by the shortest angle between the
		// view and the point.
		int curIndex = 0;
		for(int i = 0; i < img[indx].Points.Length; i++){

			Vector2 angle = GetAngle(indx,i);
			Vector2 curAngle = new Vector2(gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y);

			// DeltaAngle wraps around 360. A view yaw of 350 and a point yaw of 10 differ by 20,
			// so they are in range.
			if(Mathf.Abs(Mathf.DeltaAngle(curAngle.x, angle.x)) < 40
			   && Mathf.Abs(Mathf.DeltaAngle(curAngle.y, angle.y)) < 40 ){

				// Options are placed when the view enters a point's range, or moves straight on to
				// another point, whose icons then replace the old ones.
				if(active == false || shown != img[indx].Points[i]){
					cross = true;
					active = true;
					shown = img[indx].Points[i];
					foreach(GameObject icon in op_icons) icon.SetActive(false);
					ShowOptions(i);
					// The options object goes to the unit vector in the point's direction,
					// oriented the same way.
					Vector3 opPosition = Quaternion.Euler(angle.x,angle.y,0) * Vector3.forward;
					Debug.Log(opPosition);
					options.transform.position = opPosition;

					options.transform.eulerAngles = new Vector3(angle.x,angle.y,0);
				}
			
				curIndex = i;
				break;
			}else{
				// Only when the last point also misses are the icons hidden and the crosshair
				// cleared, and only once per leave.
				if(i == img[indx].Points.Length-1){
					if(active == true){
                       cross = false;
					   op_icons[0].SetActive(false);
					   op_icons[1].SetActive(false);
					   op_icons[2].SetActive(false);
					   active = false;
					}
				}
			}
		}
		return curIndex;
	}
	
	void ShowOptions(int cur){
		// Each icon is shown only when its data exists: commentary audio, info text, or a
		// FurtherID leading to another image.
		if(!img[indx].Points[cur].Audio.Equals("null")){
			op_icons[0].SetActive(true);
		}
		if(!img[indx].Points[cur].Info.Equals("null")){
			op_icons[1].SetActive(true);
		}
		if(img[indx].Points[cur].FurtherID != indx){
			op_icons[2].SetActive(true);
		}
			
	}
		
	Vector2 GetAngle(int index, int point){


		float x = img[index].Points[point].pointx;
		float y = img[index].Points[point].pointy;

		float width = img[index].width;
		float height = img[index].height;
        // The pixel column maps to yaw from 360 down to 0. For example, x = width/4 gives 270.
        float hRotationDegs = 360f + ((x / width * 360f) * -1f);
		float vRotationDegs;

		// Pixel rows map to -90..90. Negative results wrap by adding 360, so y = height/4 gives
		// 315 and y = 3/4 height gives 45.
		if(y / height * 180 - 90 < 0){
			vRotationDegs = 270 + y / height * 180;
		}else{
			vRotationDegs = y / height * 180 - 90;
		}
		// The result is (pitch, yaw), matching eulerAngles x and y in ScanningNearPoint.
		return new Vector2(vRotationDegs, hRotationDegs);
	}
}
