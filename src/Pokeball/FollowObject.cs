using UnityEngine;

public class FollowObject : MonoBehaviour {

    [SerializeField]
    private Transform ObjectToFollow;

    [SerializeField]
    private float OffsetFromFront;

    [SerializeField]
    private float OffsetFromTop;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copies only the target's position, shifted along world z and y; x and rotation are not
        // offset.
        Vector3 newPos = ObjectToFollow.position;

        newPos.z += OffsetFromFront;
        newPos.y += OffsetFromTop;

        transform.position = newPos;
	}
}
