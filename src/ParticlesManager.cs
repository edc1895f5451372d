/*
 * Plays one of a set of finish particle effects attached to a given object, then plays the finish
 * sound through the scene's SoundController.
 */
using UnityEngine;

public class ParticlesManager : MonoBehaviour {

		public GameObject[] finishParticles;
		private SoundController _SoundController;

		void Start () {
				_SoundController = FindObjectOfType<SoundController> ();
		}
	
		void Update () {
		
		}

		// FinishParticles Play
		public void FinishParticlesPlay(GameObject gObj, int num){
				// Reparenting makes the effect follow gObj; num must be a valid index into
				// finishParticles.
				finishParticles [num].transform.parent = gObj.transform;
				finishParticles [num].transform.localPosition = new Vector3(0f,0f,-400f);
				finishParticles [num].GetComponent<ParticleSystem> ().Play ();
				_SoundController.FinishPaeticleSound ();    
		}
}
