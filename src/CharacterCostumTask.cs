/*
 * Sets gameplaymanager.missionFailedFlag once when the sibling CharacterHealth falls below 1, and
 * hides the parent of any collider named Cube that enters its trigger.
 */
using UnityEngine;
using CoverShooter;

public class CharacterCostumTask : MonoBehaviour {

	CharacterHealth health;

	bool dead;
	// Use this for initialization
	void Start () {
		dead = false;
		health = transform.GetComponent<CharacterHealth> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!dead && health.Health < 1f) {

			// Latch, so the flag is raised only once.
			dead = true;


			gameplaymanager.missionFailedFlag = true;



		}
	}


	public void OnTriggerEnter(Collider other)
	{

		if (other.name=="Cube") {

			other.transform.parent.gameObject.SetActive (false);
		}
	}



}
