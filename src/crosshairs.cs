using UnityEngine;

public class crosshairs : MonoBehaviour {

    public Texture2D crosshairImage;

    Rect final;

	// Use this for initialization
	void Awake () {

    }

    void Start() {
        
    }

    // Update is called once per frame
    void Update () {
    }

    void OnGUI()
    {
        // deltaTime is 0 while timeScale is 0, which is how a paused game is detected here.
        if (Time.deltaTime != 0)
        {
            Cursor.visible = false;
            // Draws the texture at 20% size, centred on the mouse. A 100 px image gives a 20 px
            // box offset by 10.
            float xMin = Input.mousePosition.x - crosshairImage.width * 0.2f / 2;
            // GUI coordinates start at the top left, so the mouse y is flipped.
            float yMin = Screen.height - Input.mousePosition.y - crosshairImage.height * 0.2f / 2;
            GUI.DrawTexture(new Rect(xMin, yMin, crosshairImage.width * 0.2f, crosshairImage.height * 0.2f), crosshairImage, ScaleMode.ScaleToFit, true, 1f);
        }
        else
        {
            // needed if the game pauses during inGameMenu ... ves for arm can't shoot outside of the game
            Cursor.visible = true;
        }
    }
}
