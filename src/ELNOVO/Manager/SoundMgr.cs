/*
 * Plays background music and sound effects from Resources prefabs and clips, and keeps one
 * persistent instance reachable through the static Inst field. Music uses a single lazily created
 * looping source, while every effect gets its own instantiated object that is tracked in a linked
 * list. A coroutine started in Awake sweeps that list once a second and destroys effects that have
 * finished, so Awake must run before Init, SetSFX_ON or PlaySFX touch the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ELNOVO.Manager
{
    public class SoundMgr : MonoBehaviour
    {
        [HideInInspector]
        public static SoundMgr Inst = null;
        [HideInInspector]
        public SoundSettings settings;

        [HideInInspector]
        public AudioSource bgmAudio;
        [HideInInspector]
        public GameObject bgmObject;
        public string bgmPath = "Sound/BGM/";
        public string bgmObjPath = "Sound/BGM/BGM_Object";

        [HideInInspector]
        public AudioSource sfxAudio;
        [HideInInspector]
        public GameObject sfxObject;
        public string sfxPath = "Sound/SFX/";
        public string sfxObjPath = "Sound/SFX/SFX_Object";
        [HideInInspector]
        public LinkedList<GameObject> sfxObjects;

        private void Awake()
        {
            Inst = this;

            DontDestroyOnLoad(gameObject);
            sfxObjects = new LinkedList<GameObject>();

            if (settings == null)
            {
                settings = new SoundSettings();
            }

            StartCoroutine(checkForFinishedSFX());
        }


        /// <summary>
        /// Replaces the settings only when one is passed, then pushes both flags through the
        /// setters so the volume fields and live sources match them.
        /// </summary>
        public void Init(SoundSettings _s = null)
        {
            Debug.Log("Sound Manager Init()");
            if (_s != null)
                settings = _s;
            SetBGM_ON(settings.bgmActive);
            SetSFX_ON(settings.sfxActive);
        }

        IEnumerator checkForFinishedSFX()
        {
            while (true)
            {
                if(sfxObjects.First != null)
                {
                    LinkedListNode<GameObject> sfx = sfxObjects.First;
                    LinkedListNode<GameObject> prevSfx;

                    while (sfx != null)
                    {
                        prevSfx = sfx;

                        AudioSource sfxAudio = prevSfx.Value.GetComponent<AudioSource>();
                        // Next is read before Remove, because a removed node is detached and its
                        // Next no longer leads to the rest of the list.
                        sfx = prevSfx.Next;

                        // An entry is discarded when its object has no AudioSource, has no clip,
                        // or has stopped playing.
                        if (sfxAudio == null)
                        {
                            Destroy(prevSfx.Value);
                            sfxObjects.Remove(prevSfx);
                        }
                        else if (sfxAudio.clip == null || !sfxAudio.isPlaying)
                        {
                            Destroy(prevSfx.Value);
                            sfxObjects.Remove(prevSfx);
                        }
                    }
                }

                // Sweeps run once per second, so a finished effect object can linger for up to a
                // second.
                yield return new WaitForSeconds(1);
            }
        }

        public void SetBGM_ON(bool _isOn)
        {
            settings.bgmActive = _isOn;
            // Volume is all or nothing: true gives 1.0 and false gives 0, so any earlier volume is
            // overwritten.
            settings.bgmVolume = (settings.bgmActive) ? 1.0f : 0f;

            if (bgmAudio != null)
            {
                bgmAudio.volume = settings.bgmVolume;
            }
        }

        public void SetSFX_ON(bool _isOn)
        {
            settings.sfxActive = _isOn;
            settings.sfxVolume = (settings.sfxActive) ? 1.0f : 0f;

            // Only effects already in the list are updated; effects started later read
            // settings.sfxVolume in PlaySFX.
            for (LinkedListNode<GameObject> sfx = sfxObjects.First; sfx != null; sfx = sfx.Next)
            {
                AudioSource sfxAudio = sfx.Value.GetComponent<AudioSource>();
                if(sfxAudio != null)
                {
                    sfxAudio.volume = settings.sfxVolume;
                }
            }
        }

        public void PlayBGM(string _name)
        {
            // The static BGM and SFX wrappers filter out null names before this length check; an
            // empty name returns here.
            if (_name.Length < 1) return;

            if (settings.bgmActive == false)
                return;
            if (!BO.Global.GLOBAL.bBGM)
                return;
            // The music object is created on first use and again after StopBGM clears the
            // reference.
            if (bgmAudio == null)
            {
                bgmObject = Instantiate(Resources.Load(bgmObjPath)) as GameObject;
                bgmAudio = bgmObject.GetComponent<AudioSource>();
            }

            AudioClip clip = Resources.Load(bgmPath + _name) as AudioClip;
            bgmAudio.volume = settings.bgmVolume;
            bgmAudio.clip = clip;
            bgmAudio.loop = true;
            bgmAudio.Play();

            // Parenting under this persistent object keeps the music alive across scene loads.
            bgmObject.transform.parent = gameObject.transform;
        }

        public void StopBGM()
        {
            if (bgmAudio != null)
            {
                bgmAudio.Stop();
                // The object is destroyed only at the end of the frame, so the reference is dropped
                // now and the next PlayBGM creates a new one.
                Destroy(bgmObject);
                bgmAudio = null;
            }
        }

        public void PlaySFX(string _name)
        {
            if (_name.Length < 1) return;

            if (settings.sfxActive == false)
                return;
            if (!BO.Global.GLOBAL.bSFX)
                return;
            // Each call instantiates a fresh object, so overlapping effects each keep their own
            // source until the sweep removes them.
            GameObject newSfxObject = Instantiate(Resources.Load(sfxObjPath)) as GameObject;
            AudioSource newSfxAudio = newSfxObject.GetComponent<AudioSource>();

            AudioClip clip = Resources.Load(sfxPath + _name) as AudioClip;
            newSfxAudio.volume = settings.sfxVolume;
            newSfxAudio.clip = clip;
            newSfxAudio.loop = false;
            newSfxAudio.PlayOneShot(newSfxAudio.clip);

            newSfxObject.transform.parent = gameObject.transform;

            sfxObjects.AddLast(newSfxObject);
        }

        public static void BGM(string _name)
        {
            if (Inst != null && _name != null)
                Inst.PlayBGM(_name);
        }
        public static void SFX(string _name)
        {
            if (Inst != null && _name != null)
                Inst.PlaySFX(_name);
        }
        /// <summary>
        /// Plays the clip at sfxPath plus ui_click, which with the default path is
        /// Sound/SFX/ui_click.
        /// </summary>
        public static void CLICK()
        {
            if (Inst != null)
                Inst.PlaySFX("ui_click");
        }
    }
}
