using UnityEngine;

/// <summary>
/// pressed is true only during the frame the mouse or touch is released over this GUITexture; other
/// scripts poll it in their own Update.
/// </summary>
public class LevelSelectButtonScript : MonoBehaviour {
	
	public bool pressed;
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition)){
				
			pressed = true;
				
		}else{
			pressed = false;
		}
	}
}
