/*
 * Two-state button that shows exactly one of its two child objects, according to isOn. A tap flips
 * the state, and changeTo sets it from outside, as the lobby does with the sound setting.
 */
namespace Lobby.UI
{
	using UnityEngine;

	public class ToggleButton : MonoBehaviour
	{
		public GameObject onStateButton;
		public GameObject offStateButton;

		public bool isOn = true;

		void Start()
		{
			updateDisplay();
		}

		public void onToggleRequested()
		{
			Debug.Log("onToggleRequested");
			isOn = !isOn;
			updateDisplay();
		}

		public void SetVisible(bool _bShow)
		{
			gameObject.SetActive(_bShow);
		}
		
		public void changeTo(bool _toggleStatus)
		{
			isOn = _toggleStatus;
			updateDisplay();
		}

		private void updateDisplay()
		{
			onStateButton.SetActive(isOn);
			offStateButton.SetActive(!isOn);
		}
	}
}
