/*
 * A clickable marker tied to one cell; a click passes that cell to the controller, and nothing
 * happens when no controller is set.
 */
using UnityEngine;

namespace Game.Chaser
{
	public class ChaserPlayerMoveSelection : MonoBehaviour 
	{
		public ChaserCellData linkedCell;
		public ChaserGameControl controller;
		
		public void processClick()
		{
			if(controller != null)
			{
				controller.onPlayerMoveSelected(linkedCell);
			}
		}
	}
}
