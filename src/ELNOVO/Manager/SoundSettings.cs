/*
 * Holds the music and effects on/off flags and volumes, all defaulting to on at full volume.
 */
using UnityEngine;

namespace ELNOVO.Manager
{	
	public class SoundSettings  {

		public const string SAVE_FILE_KEY = "soundSettings.cfg";
		
        //BGM
        public bool bgmActive = true;
        public float bgmVolume = 1f;
        //SFX
        public bool sfxActive = true;
        public float sfxVolume = 1f;
	}
}
