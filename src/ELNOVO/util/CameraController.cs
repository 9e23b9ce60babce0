using UnityEngine;

namespace ELNOVO.util
{
	public class CameraController : MonoBehaviour {

		public WebCamTexture mCamera;
		public GameObject plane;

		// Use this for initialization
		void Start () {
			Debug.Log ("Script has been started");
			// Needs an object tagged "Player" with a Renderer, or the lines below throw.
			plane = GameObject.FindWithTag ("Player");

			// Opens the default camera device.
			mCamera = new WebCamTexture();

			plane.GetComponent<Renderer>().material.mainTexture = mCamera;

			mCamera.Play();
		}

		// Releases the camera device when the object or its scene goes away.
		void OnDestroy () {
			if (mCamera != null)
				mCamera.Stop();
		}
		
		// Update is called once per frame
		void Update () {
		}
	}
}
