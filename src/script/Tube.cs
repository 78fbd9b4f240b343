/*
 * Gives the position of the tube's connection point as a 2D vector, dropping z.
 */
using UnityEngine;

public class Tube : MonoBehaviour {


	public GameObject connectionPoint;



	public Vector2 GetConnectionPoint(){
		return new Vector2(connectionPoint.transform.position.x, connectionPoint.transform.position.y);
	}	



}
