/*
 * Turns a ground or box contact into a crash: it cuts the joints that tie rider parts to the bike,
 * marks the bike crashed, points the camera at this object, and makes the colliders solid. It then
 * stops the scene timer and, two seconds later, shows game over through SceneConrtoller. The
 * fallen flag lets each contact schedule game over while only the first call runs.
 */
using UnityEngine;

public class RiderFall : MonoBehaviour {
	public BoxCollider2D[] bodyParts;
	public BoxCollider2D riderBodyCollider;
	public PolygonCollider2D bikeBodyCollider;
	public GameObject arm;
	public GameObject riderBody;
	public GameObject legFront;
	public GameObject legBack;
	public GameObject pider;
	public GameObject bikeBody;
	public BikeController bikeController;

	public tk2dTileMapDemoFollowCam cam;
	private SceneConrtoller sceneController;
	private bool fallen;
	// Use this for initialization
	void Start () {
		cam = GameObject.FindGameObjectWithTag ("cameholder").GetComponent<tk2dTileMapDemoFollowCam> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unlike OnCollisionEnter2D, this path leaves the bodyParts colliders' trigger state
	/// unchanged.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "ground" || other.gameObject.tag == "box") {
			// destroy everything
			DisableJoints(arm);
			DisableJoints(legFront);
			DisableJoints(legBack);
			DisableJoints(riderBody);
			DisableJoints(pider);
			DisableJoints(bikeBody);

			bikeController.setCrashed(true);
			cam.target = this.gameObject.transform;
			
			// Once these are no longer triggers, Unity reports their contacts through
			// OnCollisionEnter2D instead.
			riderBodyCollider.isTrigger = false;
		
			bikeBodyCollider.isTrigger = false;


			// call game over
			sceneController = GameObject.FindWithTag ("gamemnu").GetComponent<SceneConrtoller> ();
			sceneController.stopTimer ();
			Invoke ("callGameOver2", 2.0f);

		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "ground" || other.gameObject.tag == "box") {
			// lose
			// destroy everything
			DisableJoints(arm);
			DisableJoints(legFront);
			DisableJoints(legBack);
			DisableJoints(riderBody);
			DisableJoints(pider);
			DisableJoints(bikeBody);

			bikeController.setCrashed(true);
			cam.target = this.gameObject.transform;
			
			riderBodyCollider.isTrigger = false;
			
			
			bikeBodyCollider.isTrigger = false;

			foreach(BoxCollider2D box in bodyParts)
				box.isTrigger = false;
			
			
			// call game over
			sceneController = GameObject.FindWithTag ("gamemnu").GetComponent<SceneConrtoller> ();
			sceneController.stopTimer ();
			Invoke ("callGameOver2", 2.0f);
		}
	}

	void DisableJoints(GameObject par){
		HingeJoint2D[] joints = par.GetComponents<HingeJoint2D> ();
		
		foreach (HingeJoint2D joint in joints) {
			// A joint is cut only when its connected body is tagged bikebody, pider or player.
			// Each joint must have a connectedBody, or this line fails.
			if (joint.connectedBody.gameObject.tag == "bikebody" || joint.connectedBody.gameObject.tag == "pider" || joint.connectedBody.gameObject.tag == "player") {
				// joint.tag is the tag of par, so a pider part keeps its joint to the bike body
				// and player parts stay linked to each other.
				if(joint.tag == "pider" && joint.connectedBody.gameObject.tag == "bikebody" ||
                    joint.tag == "player" && joint.connectedBody.gameObject.tag == "player")
					continue;
				joint.enabled = false;
			}
		}
		
		SpringJoint2D[] springJoints = par.GetComponents<SpringJoint2D> ();
		
		foreach (SpringJoint2D sprJoint in springJoints) {
			if (sprJoint.connectedBody.gameObject.tag == "bikebody" || sprJoint.connectedBody.gameObject.tag == "pider" || sprJoint.connectedBody.gameObject.tag == "player")
				sprJoint.enabled = false;
		}
	}

	void callGameOver2(){
		if (fallen)
			return;

		fallen = true;

		// Passing true makes showGameOver skip unlocking the next level and saving the score.
		sceneController.showGameOver (fallen);
	}
}
