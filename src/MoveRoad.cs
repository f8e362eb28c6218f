/*
 * Slides this road piece along +x at speed units per second. Past x 100 it spawns one enabled copy
 * at x -280, and past x 600 it destroys itself.
 */
using UnityEngine;

public class MoveRoad : MonoBehaviour {

	public float speed = 1;
	bool createdNext = false;
	
	void Update () {
		transform.Translate(Vector3.right * speed * Time.deltaTime);
		if(!createdNext)
		{
			if(transform.position.x > 100)
			{
				GameObject next = (GameObject) Instantiate(gameObject,new Vector3(-280,0,0),Quaternion.Euler(270,0,0));
				next.GetComponent<MoveRoad>().enabled = true;
				createdNext = true;
			}
		}

		if(transform.position.x > 600)
			Destroy(gameObject);
	}
}
