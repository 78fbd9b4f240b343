using UnityEngine;

public class Tube : MonoBehaviour {


	public GameObject connectionPoint;



	public Vector2 GetConnectionPoint(){
		Vector3 d = connectionPoint.transform.position;
		return new Vector2(d.x, connectionPoint.transform.position.y);
	}	



}
