/*
 * Swaps between an up and a down object to show a button's pressed state. Releasing the press
 * calls TouchBtn.
 */
using UnityEngine;

namespace TELLAVEL.UI.Btn
{
	public class scExitBtn : MonoBehaviour {

		public GameObject _gBtnUp;
		/// <summary>
		/// The properties only wrap the public fields, so values set in the Inspector and through
		/// the properties are the same.
		/// </summary>
		public GameObject gBtnUp{
			get{return _gBtnUp;}
			set{_gBtnUp = value;}
		}

		public GameObject _gBtnDown;
		public GameObject gBtnDown{
			get{return _gBtnDown;}
			set{_gBtnDown = value;}
		}

		public bool _bTouch = false;
		public bool bTouch{
			get{ return _bTouch;}
			set{_bTouch = value;}
		}
		public void TouchBtn()
		{
		}
		
		void Awake()
		{
			// Awake starts the button in the up state, so both objects must be assigned.
			_gBtnUp.SetActive ( true );
			_gBtnDown.SetActive( false );
		}
		
		/// <summary>
		/// Receives the press state: true shows the down object, and false restores the up object
		/// and then triggers TouchBtn.
		/// </summary>
		void OnPress(bool isPress)
		{
			if ( isPress ) {
				_gBtnUp.SetActive ( false );
				_gBtnDown.SetActive( true );
			} else {
				_gBtnUp.SetActive ( true );
				_gBtnDown.SetActive( false );
				TouchBtn();
			}
		}
				
	}

}
