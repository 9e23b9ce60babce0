/*
 * Captures a cropped screenshot and passes it to a share utility, with a title overlay and share
 * text that depend on the locale. Share sets a busy flag, shows the locale's title object from
 * gTitle (index 1 Korean, 2 Russian, 0 otherwise), starts PostScreenshot and reports an
 * achievement. Each Post coroutine waits, calls makePostImage to fill textureForPost, waits again,
 * shares that texture and then calls HideTitle. HideTitle clears the flag, so Share can run again.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using BO.Global;
using ELNOVO.util;

namespace ELNOVO.Platform
{
	public class SocialMgr : MonoBehaviour {
		#region Static 

		public static SocialMgr Inst;

		#endregion

		public Texture2D textureForPost;

		/// <summary>
		/// Set by Share and cleared only in HideTitle, so at most one share is in progress at a
		/// time.
		/// </summary>
		bool bStart;

		void Awake()
		{
			Inst = this;

			bStart = false;
		}

		public Camera captureTargetCamera;

		public GameObject[] gTitle;

		public float referenceWidth = 750f;
		public float referenceHeight = 1334f;

		/// <summary>
		/// Half-width and half-height of the capture area at the reference resolution;
		/// makePostImage scales these values and then doubles them.
		/// </summary>
		Vector2 _baseCaptureExtent = new Vector2(350f, 350f);// reference base

		public void Share(int _iType)
		{
			// Ignores calls made while an earlier share is still running.
			if(bStart == true)  return;

			bStart = true;

			if(GLOBAL.sLocale.Equals("Korean"))
				gTitle[1].SetActive(true);
			else if(GLOBAL.sLocale.Equals("Russian"))
				gTitle[2].SetActive(true);
			else
				gTitle[0].SetActive(true);

		    StartCoroutine("PostScreenshot");
			
			ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.SHARE, 1);
		}

		void HideTitle()
		{
			if(GLOBAL.sLocale.Equals("Korean"))
				gTitle[1].SetActive(false);
			else if(GLOBAL.sLocale.Equals("Russian"))
				gTitle[2].SetActive(false);
			else
				gTitle[0].SetActive(false);

			bStart = false;
		}

		IEnumerator PostScreenshot()
		{
			// Lets the title that Share just activated render before the capture.
			yield return new WaitForSeconds(0.05f);

			makePostImage();
			yield return new WaitForSeconds(0.1f);
			if(GLOBAL.sLocale.Equals("Korean"))
				UM_ShareUtility.ShareMedia ("퍼즐 게임이 가득한 동물의 집 :  대저택 키우기" , "저택에서 동물들이 기다리고 있어요!", textureForPost); 
			else if(GLOBAL.sLocale.Equals("Russian"))
				UM_ShareUtility.ShareMedia ("Дом животных с головоломками" , "Животные ждут в особняке!", textureForPost); 
			else 
				UM_ShareUtility.ShareMedia ("Animal house : with puzzles" , "Animals are waiting in the mansion!", textureForPost); 

			HideTitle();
		}

		IEnumerator PostTwitterScreenshot()
		{
			yield return new WaitForSeconds(0.05f);
			
			makePostImage();
			yield return new WaitForSeconds(0.1f);
			
			if(GLOBAL.sLocale.Equals("Korean"))
				UM_ShareUtility.TwitterShare ("퍼즐 게임이 가득한 동물의 집 :  대저택 키우기" , textureForPost);
			else
				UM_ShareUtility.TwitterShare ("Animal house : with puzzles" , textureForPost);

			HideTitle();
		}
		
		IEnumerator PostFBScreenshot()
		{
			yield return new WaitForSeconds(0.05f);
			
			makePostImage();
			yield return new WaitForSeconds(0.1f);
		
			if(GLOBAL.sLocale.Equals("Korean"))
				UM_ShareUtility.FacebookShare ("퍼즐 게임이 가득한 동물의 집 :  대저택 키우기" , textureForPost);
		else
				UM_ShareUtility.FacebookShare ("Animal house : with puzzles" , textureForPost);

			HideTitle();
		}

	    public void makePostImage()
		{
			// 현재 화면에 맞는 center point와 size를 구함
			float widthFactor = (float)Screen.width / referenceWidth;
			float heightFactor = (float)Screen.height / referenceHeight;

			Vector2 centerPoint = new Vector2(Screen.width / 2f, Screen.height * 0.570f);
			// The width uses the smaller factor so the crop is not stretched on wide screens. For
			// example, on a 1500x1334 screen the factors are 2 and 1, so the half extent is
			// 350x350 and the centre is (750, 760.38).
			Vector2 halfExtent = new Vector2(_baseCaptureExtent.x * Mathf.Min(widthFactor, heightFactor), _baseCaptureExtent.y * heightFactor);

			// Builds the rectangle from the centre minus the half extent, so the sample above
			// gives a 700x700 rectangle at (400, 410.38).
			Rect captureRect = new Rect(centerPoint.x - halfExtent.x, centerPoint.y - halfExtent.y, halfExtent.x *2f, halfExtent.y *2f);

			Debug.Log("makePostImage:" + captureRect);

			textureForPost = ScreenCaptureMgr.Inst.GetPartialScreenshot(CaptureMethod.RenderToTex_Synch, captureRect, captureTargetCamera);
		}

	}
}
