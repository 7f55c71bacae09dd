/*
 * Shows a guide image fully opaque for 2 seconds, fades it out by about one alpha unit per second,
 * and destroys itself after 3 seconds.
 */
using UnityEngine;

public class DF_HardGuidePopup : MonoBehaviour
{
	public	Texture2D		BG;

	float	fTime;
	float	fAlpha = 1.0f;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		fTime += Time.deltaTime;

		if(fTime > 2.0f)
		{
			fAlpha -= Time.deltaTime;
		}

		if(fTime > 3.0f)
		{
			Destroy(this.gameObject);
		}
	}

	void OnGUI()
	{
		float	fWidth = 960.0f;
		float	fHeight = 640.0f;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1.0f));
		GUI.depth = 0;
		
		// GUI.color applies the current fade to the texture drawn next.
		GUI.color = new Color(1.0f,1.0f,1.0f,fAlpha);
		GUI.DrawTexture(new Rect(93.0f,96.0f,774.0f,449.0f),BG);
	}
}
