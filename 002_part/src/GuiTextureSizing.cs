/*
 * At Start, scales the GUITexture to the largest size that fits the screen at the texture's aspect
 * ratio. A negative half-size inset keeps it centred.
 */
using UnityEngine;

public class GuiTextureSizing : MonoBehaviour
{
	private GUITexture myGUITexture;
	
	void Awake()
	{
			myGUITexture = gameObject.GetComponent ("GUITexture") as GUITexture;

	}

	void Start()
	{
		int picHeight = GetComponent<GUITexture> ().texture.height;
		int picWidth = GetComponent<GUITexture> ().texture.width;

		int viewHeight = Screen.height;
		int viewWidth = Screen.width;


		float viewORatio = (float)viewWidth / viewHeight;

		float picRatio = (float)picWidth / picHeight;
		


	
		int drawHeight;
		int drawWidth;

		// Example: on a 1920x1080 screen (1.78) with a 1024x1024 picture (1.0), the height is 1080
		// and the width is 1080.
		if (picRatio <= viewORatio)
		{
			drawHeight = viewHeight;
			drawWidth = (int)(viewHeight * picRatio);
		}
		else
		{
			drawWidth = viewWidth;
			drawHeight = (int)(drawWidth / picRatio);
		}


		myGUITexture.pixelInset = new Rect(-drawWidth / 2f, -drawHeight / 2f, drawWidth, drawHeight);
	}
	

	void Update()
	{

	}
	
}
