/*
 * Hides the system cursor every frame and draws the texture at the mouse as a 30×30 image.
 */
using UnityEngine;

public class customCursor : MonoBehaviour {

	public Texture2D texture;
	
	public void Start () {
		Cursor.visible = false;
	}
	
	public void Update () {
		Cursor.visible = false;
	}
	
	public void OnGUI () {
		float mouseX = Input.mousePosition.x;
		float mouseY = Input.mousePosition.y;

		// Mouse y grows upward and GUI y grows downward, so Screen.height minus y puts the
		// texture's top-left corner at the pointer.
		GUI.DrawTexture(new Rect (mouseX, -mouseY + Screen.height, 30, 30), texture);
	}
}
