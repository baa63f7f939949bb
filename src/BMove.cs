using UnityEngine;

public class BMove : MonoBehaviour {
	public Transform target;
	public float MinX;
	public float MaxX;
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		target=Camera.main.transform;
		Vector3 position = transform.position;
		// Follows the camera's x at 6/8 plus 25, so camera x 40 puts this at 55.
		position.x = target.position.x*6/8+25;
		transform.position = position; 
	}

}
