using UnityEngine;

public class GameCameraInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Canvas canvas = GetComponent<Canvas>();
        // Binds the canvas to the scene camera, which then clears only depth so earlier cameras'
        // drawing stays.
        canvas.worldCamera = Camera.main;
        Camera.main.clearFlags = CameraClearFlags.Depth;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
