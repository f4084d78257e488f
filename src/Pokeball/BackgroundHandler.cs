/*
 * Shows a live rear-camera feed on a background object and toggles between that view and a
 * particle effect. Start picks the camera and attaches its texture to the object's material once;
 * SwitchCamera then flips between the two views, so Start must run before the first switch.
 */
using UnityEngine;

public class BackgroundHandler : MonoBehaviour {

    [SerializeField]
    private Material groundMat;
    [SerializeField]
    private ParticleSystem leaveParticle;

    private WebCamTexture cameraTexture;

    [SerializeField]
    private GameObject cameraARGO;

    private string backCamera = string.Empty;

    [SerializeField]
    private bool AR;

    // Use this for initialization
    void Start() {

        // Takes the first device that is not front-facing; if there is none, the name stays empty
        // and no texture is created.
        for (int c = 0; c < WebCamTexture.devices.Length; c++) {
            if (!WebCamTexture.devices[c].isFrontFacing) {
                backCamera = WebCamTexture.devices[c].name;
                break;
            }
        }

        if (backCamera != string.Empty) {
            cameraTexture = new WebCamTexture(backCamera, Screen.width, Screen.height, 60);
            cameraARGO.GetComponent<Renderer>().material.mainTexture = cameraTexture;
            
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void SwitchCamera() {
        AR = !AR;

        if (AR) {
            Debug.Log("Loading AR");
            cameraARGO.SetActive(true);
            leaveParticle.Stop();
            leaveParticle.Clear();
            cameraTexture.Play();
            
        }
        else {
            Debug.Log("Loading normal");
            cameraARGO.SetActive(false);
            leaveParticle.Play();
            cameraTexture.Stop();

        }
    }
}
