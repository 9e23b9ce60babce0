/*
 * Watches a sound object's AudioSource starting one frame after Play is called, and destroys the
 * object when the sound stops playing or when Stop is called.
 */
using UnityEngine;
using System.Collections;


namespace ELNOVO.util
{
	public class SFXSound : MonoBehaviour {
		
		AudioSource sfxSource;
		
		bool isPlay = false;
		
		
		public void Play()
		{
			StartCoroutine(StartCheck());
		}
		
		public void Stop()
		{
			if(sfxSource != null)
				sfxSource.Stop();
			Destroy(this.gameObject);
		}
		
		IEnumerator StartCheck()
		{
			yield return null;
			
			
			isPlay = true;
			sfxSource = GetComponent<AudioSource> ();
		}
		
		void Update()
		{
			if(isPlay == true)
			{
				if(!sfxSource.isPlaying)
				{
					Destroy(this.gameObject);
				}
			}
		}
	}
}
