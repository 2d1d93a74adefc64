// Stand-in for a toolkit's follow camera (tk2dTileMapDemoFollowCam): it only holds what it follows.
using UnityEngine;

public class tk2dTileMapDemoFollowCam : MonoBehaviour {
	public Transform target;
}
