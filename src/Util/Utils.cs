/*
 * Static helpers shared across scenes: inclusive random ranges and an in-place shuffle, a 2D array
 * resize, a per-platform file path, number, name and time formatting, and loaders that instantiate
 * and place prefabs from Resources. The loaders build paths under Prefabs/ and cast the loaded
 * asset to GameObject, and the housing loaders route through the generic LoadPrefab overloads.
 */
using UnityEngine;
using BO;
using BO.Global;
using Common.Popup;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Util
{
	public class Utils : MonoBehaviour
	{
	    public static int RandomRange(int _min, int _max)
	    {
	        if (_min == _max)
	        {
	            return _min;
	        }

	        // Unity's int Range excludes the maximum, so it is passed _max + 1 to make both ends
	        // reachable; for example, (1, 3) returns 1, 2 or 3.
	        return UnityEngine.Random.Range(_min, _max + 1);
	    }

	    public static float RandomRange(float _min, float _max)
	    {
	        // Equal ends return early; otherwise Unity's float Range already includes both ends.
	        if (_min == _max)
	        {
	            return _min;
	        }

	        return UnityEngine.Random.Range(_min, _max);
	    }

	    /// <summary>
	    /// Standard Fisher-Yates from the end: each pass picks k from 0 to n-1, then decrements n
	    /// and swaps item k with the last unplaced item. Lists of 0 or 1 items are left untouched.
	    /// </summary>
	    public static void Shuffle<T>(IList<T> _list)
	    {
	        int n = _list.Count;
	        System.Random rgn = new System.Random();

	        while (n > 1)
	        {
	            int k = (rgn.Next(0, n) % n);
	            n--;
	            T value = _list[k];
	            _list[k] = _list[n];
	            _list[n] = value;
	        }
	    }

	    //These methods can be used to resize multidimensional arrays.
		public static T[,] ResizeArray<T>(T[,] original, int rows, int cols)
		{
			// Cells beyond the old bounds keep default(T), and cells outside the new bounds are
			// dropped; for example, resizing 2x3 to 3x2 copies the top-left 2x2.
			var newArray = new T[rows,cols];

		    int minRows = Math.Min(rows, original.GetLength(0));
		    int minCols = Math.Min(cols, original.GetLength(1));

		    for(int i = 0; i < minRows; i++) {
		        for(int j = 0; j < minCols; j++) {
		            newArray[i,j] = original[i,j];
		        }
		    }

		    return newArray;
		}

	    public static string GetFilePath(string filename)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// On iOS, drops the last five characters of the data path and then its last
				// segment, and joins Documents and the file name onto the result.
				string path = Application.dataPath.Substring(0, Application.dataPath.Length -5);
				path = path.Substring(0, path.LastIndexOf('/'));
				return Path.Combine(Path.Combine(path, "Documents"), filename);
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				string path = Application.persistentDataPath;
				// On Android, the file goes in the parent of the persistent data folder, not in
				// the folder itself.
				path = path.Substring(0, path.LastIndexOf('/'));
				return Path.Combine(path, filename);
			}
			else
			{
				return Path.Combine(Application.persistentDataPath, filename);
			}
		}

		//---------------------------------------------------------------------
		//----------------------------Format Type------------------------------
		//---------------------------------------------------------------------

		#region FORMAT_TYPE
		public static string formatName(string name, int cipher)
		{
			string vShort = null;
			// Names longer than cipher are cut to cipher characters plus two dots, so ("abcdefg",
			// 4) gives "abcd..".
			if (name.Length > cipher)
			{
				vShort = name.Substring(0, cipher)+"..";
			}
			else
			{
				vShort = name;
			}
			return vShort;
		}
		public static string formatNumber(float num)
		{
			// N and n0 use the current culture's group separator; N adds its default decimal
			// places, while n0 rounds to none, so 1234.6 gives "1,235" with a comma separator.
			return string.Format("{0:N}", num);
		}
		public static string formatNumber2(float num)
		{
			return string.Format("{0:n0}", num);
		}
		public static string formatNumber3(float num)
		{
			string formattedNumber = null;

			// Truncates to the largest suffix reached: 1,999,999 gives "1m" and 2,500 gives "2k",
			// while values under 1000 use the plain float text.
			if (num >= 1000000000000f)
				formattedNumber = (int)(num / 1000000000000f) + "t";
			else if (num >= 1000000000f)
				formattedNumber = (int)(num / 1000000000f) + "b";
			else if (num >= 1000000f)
				formattedNumber = (int)(num / 1000000f) + "m";
			else if (num >= 1000f)
				formattedNumber = (int)(num / 1000f) + "k";
			else
				formattedNumber = num.ToString();

			return formattedNumber;
		}

		//two fixed digits
		public static string formatNumber4(float num)
		{
			// 00 pads to at least two digits and rounds any fraction, so 7 gives "07" and 123
			// gives "123".
			return string.Format("{0:00}", num);
		}
		//three fixed digits
		public static string formatNumber5(float num)
		{
			return string.Format("{0:000}", num);
		}

		//format MM:SS
		static public string formatTimeMS(int sec)
		{
			// Minutes are not capped, so 3725 seconds gives "62:05".
			string left = string.Format("{0:D2}",  sec / 60); //left는 분단위  sec이 60단위로 넘어가면 left 1증가
			string middle = string.Format("{0:D2}",  (sec % 60));
			return left + ":" + middle;
		}

		//format HH:MM:SS
		static public string formatTimeHMS(int sec) //입력받은 시간을 00:00:00으로 나타냄
		{
			// Hours are not capped, so 90061 seconds gives "25:01:01".
			string left = string.Format("{0:D2}",  sec / 3600); //left는 시단위  sec이 3600단위로 넘어가면 left 1증가
			string middle = string.Format("{0:D2}",  (sec % 3600) / 60); //middle는 분단위
			string right = string.Format("{0:D2}",  (sec % 60));
			return left + ":" + middle + ":" + right;
		}

		static public string format4(int val)
		{
			return string.Format("{0:D4}",  val);
		}
		//두자리 0을채워 넣음
		static public string getHour(int sec)
		{
			int h = sec / 3600;
			string _h = null;
			// Values 0 to 9 get a leading zero, which matches D2 for non-negative input; getMin
			// and getSec pad their parts the same way.
			if (h / 10 == 0)
			{
				_h = "0" + h.ToString();
			}
			else
			{
				_h = h.ToString();
			}
			return _h;
		}

		static public string getMin(int sec)
		{
			int m = (sec % 3600) / 60;
			string _m = null;
			if (m / 10 == 0)
			{
				_m = "0" + m.ToString();
			}
			else
			{
				_m = m.ToString();
			}
			return _m;
		}

		static public string getSec(int sec)
		{
			int s = (sec % 60);
			string _s = null;
			if (s / 10 == 0)
			{
				_s = "0" + s.ToString();
			}
			else
			{
				_s = s.ToString();
			}
			return _s;
		}

		static public string formatDayOfWeek(DayOfWeek dow)
		{
			string s = string.Empty;

			// Any value not handled by the switch leaves the result empty.
			switch (dow)
			{
			case DayOfWeek.Monday:
				s = "MON";
				break;

			case DayOfWeek.Tuesday:
				s = "TUE";
				break;

			case DayOfWeek.Wednesday:
				s = "WED";
				break;

			case DayOfWeek.Thursday:
				s = "THU";
				break;

			case DayOfWeek.Friday:
				s = "FRI";
				break;

			case DayOfWeek.Saturday:
				s = "SAT";
				break;

			case DayOfWeek.Sunday:
				s = "SUN";
				break;
			}

			return s;
		}

		//---------------------------------------------------------------------
		//-----------------------Input valid data------------------------------
		//---------------------------------------------------------------------

		public static string GetNowTime()
		{ 
			string vTime = string.Empty;
			int vMin = DateTime.Now.Minute;
			// Rounds the current minute down to the half hour, so 14:47 gives "14:30".
			if(vMin<30)
			{
				vMin = 0;
			}
			else
			{
				vMin = 30;
			}

			vTime = formatNumber4((float)DateTime.Now.Hour) + ":" + formatNumber4(vMin);
			Debug.Log("sTime:"+vTime);
			return vTime;
		}
		#endregion 

		//---------------------------------------------------------------------
		//---------------------------Prfefab load------------------------------
		//---------------------------------------------------------------------
		#region LOAD_PREFAB 
		public static GameObject LoadPrefab(string objName)
		{
			// Resources.Load returns null when no asset sits at the path, and Instantiate of null
			// throws.
			return ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject))));
		}
		public static GameObject LoadPrefab(string objName, Vector3 v)
		{
			GameObject resultPF = null;
			resultPF = ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject))));
			resultPF.transform.position = v;
			return resultPF;
		}

		public static GameObject LoadPrefab(string parentName, string objName, Vector3 v)
		{
			GameObject resultPF = null;
			resultPF = ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject))));
			// GameObject.Find matches active objects by name. Scale is reset to 1 after parenting,
			// and the world position is set last.
			resultPF.transform.SetParent(GameObject.Find(parentName).transform);
			resultPF.transform.localScale = new Vector3(1, 1, 1);
			resultPF.transform.position = v;
			return resultPF;
		}

		public static GameObject LoadPrefab(GameObject parent, string objName, Vector3 v)
		{
			GameObject resultPF = null;
			resultPF = ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject))));
			resultPF.transform.SetParent(parent.transform);
			resultPF.transform.localScale = new Vector3(1, 1, 1);
			// Here the position is local to the given parent, unlike the overload above.
			resultPF.transform.localPosition = v;
			return resultPF;
		}

		public static GameObject LoadPrefabTA(string objName)
		{
			// Triangles (TA) prefabs live under Resources/Prefabs/TA.
			return ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/TA/" + objName, typeof(GameObject))));
		}

		public static GameObject LoadPrefabTuto(string objName)
		{
			return ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Tutorial/" + objName, typeof(GameObject))));
		}

		public static GameObject LoadHousingPrefab(DEFINE.HOUSING_TYPE type, int idx)
		{
			// Rooms, pets and furniture are numbered with two digits, e.g. Housing/Pet/c10, as
			// their images under Housing/Img are.
			string objName = null;
			switch (type)
			{
			case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
				objName = "Housing/Room/r";
				break;
			case DEFINE.HOUSING_TYPE.HOUSING_PET:
				objName = "Housing/Pet/c";
				break;
			// Any type other than room or pet falls through to the furniture folder.
			default:
				objName = "Housing/Furniture/f";
				break;
			}
			return LoadPrefab(objName + formatNumber4(idx));
		}

		public static GameObject LoadHousingEffPrefab(DEFINE.HOUSING_TYPE type, GameObject parent)
		{
			string objName = null;
			switch (type)
			{
			case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
				objName = "Housing/Eff/eff_room";
				break;
			case DEFINE.HOUSING_TYPE.HOUSING_PET:
				objName = "Housing/Eff/eff_pet";
				break;
			default:
				objName = "Housing/Eff/eff_furniture";
				break;
			}
			// Effects are parented with zero local offset through the GameObject overload of
			// LoadPrefab.
			return LoadPrefab(parent, objName, Vector3.zero);
		}

		public static GameObject LoadPopupPrefab(GameObject parent, string objName)
		{
			GameObject resultPF = null;
			Debug.Log("objName="+objName);
			resultPF = ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/" + objName, typeof(GameObject))));
			resultPF.transform.SetParent(parent.transform);
			// Each popup starts at DEFINE's minimum popup scale and start position, both local to
			// the parent.
			resultPF.transform.localScale = new Vector3(DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN);
			resultPF.transform.localPosition = DEFINE.STARTPOS;
			return resultPF;
		}
		#endregion
	}
}
