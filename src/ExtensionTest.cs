/*
 * On start, plays Move, then plays MoveBack once Move has finished.
 */
using UnityEngine;

public class ExtensionTest : MonoBehaviour {
	void Start() {
		Animator animator = GetComponent<Animator>();

		animator.Play("Move", this, ()=> {
			Debug.Log("Move Animation Done");

			animator.Play("MoveBack");
			
		});
	}
}
