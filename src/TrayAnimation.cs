/*
 * Plays the pop sound and drives a TweenPosition already on the given object: enabling it plays
 * the tween forward, and PlayReverse runs it back.
 */
using UnityEngine;

public class TrayAnimation : MonoBehaviour
{
	SoundController _SoundController;
	// Use this for initialization
	void Start ()
	{
		_SoundController = FindObjectOfType<SoundController>();
	}
	
	// Update is called once per frame
	void Update () {	
		
	}

	public void TrayInAnimation(GameObject image)
	{
		_SoundController.PopInSound ();
		image.GetComponent<TweenPosition> ().enabled = true;
	}
	
	public void TrayOutAnimation(GameObject image)
	{
		_SoundController.PopInSound ();

		image.GetComponent<TweenPosition> ().PlayReverse();
	}
}
