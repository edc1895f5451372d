/*
 * Each frame, eases the object from its starting position toward the mouse ray's origin. The
 * offset is clamped to maxDistance.
 */
using UnityEngine;

public class LookAtMouse : MonoBehaviour {

		public Camera mainCamera;
		public float speed = 5f;
		public float maxDistance = 200f;

		private Vector3 _origin;
		public Vector3 centerPt;
		public float radius;
	
		void Start () {
				_origin = transform.position;
		}
	
		void Update () {
				Ray r = mainCamera.ScreenPointToRay(Input.mousePosition);
				Vector3 direction = r.origin - _origin;
				direction = Vector3.ClampMagnitude(direction, maxDistance);
				// The lerp factor is speed times deltaTime, e.g. 5 × 0.016 = 0.08, so each frame
				// covers 8% of the remaining gap.
				transform.position = Vector3.Lerp(transform.position, _origin + direction, speed * Time.deltaTime);
		}
}
