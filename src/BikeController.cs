/*
 * Holds whether the bike has crashed; the host prints it when set.
 */
using UnityEngine;

public class BikeController : MonoBehaviour {
	public bool crashed;

	public void setCrashed(bool crashed){
		this.crashed = crashed;
	}
}
