// Stand-in for Unity's 2D physics types (UnityEngine), just what RiderFall touches; no physics is simulated.
namespace UnityEngine {
	public class Rigidbody2D : Component {
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
	}

	public class PolygonCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Joint2D : Behaviour {
		public Rigidbody2D connectedBody;
	}

	public class HingeJoint2D : Joint2D {
	}

	public class SpringJoint2D : Joint2D {
	}
}
