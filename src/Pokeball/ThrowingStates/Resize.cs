using UnityEngine;

public class Resize : MonoBehaviour {

	// Use this for initialization
	void Start () {
        float distance = 316.7f;

        Camera cam = Camera.main;
        transform.position = cam.transform.position + cam.transform.forward * distance;

        // Visible height at distance d is 2·d·tan(fov/2). For fov 60: 2·316.7·0.577 ≈ 365.7, so
        // the quad fills the view.
        float height = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f) * distance * 2.0f;

        transform.localScale = new Vector3(height, height * cam.aspect, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
