/*
 * Grid cell with integer coordinates and an optional occupying entity.
 */
using UnityEngine;

namespace Game.Chaser
{
	public class ChaserCell {
	
		public int x;
		public int y;
		public ChaserEntity entity;
		
		public ChaserCell(int _x, int _y) {	
			this.x = _x;
			this.y = _y;
		}	

		/// <summary>
		/// Two cells are equal when both coordinates match; the entity is ignored, and a null or
		/// non-cell argument gives false.
		/// </summary>
		public override bool Equals (object obj)
		{
			ChaserCell cell = obj as ChaserCell;

			if (cell != null) {
				return cell.x == this.x && cell.y == this.y;
			}

			return false;
		}

		public override string ToString ()
		{
			return string.Format ("[ChaserCell] x=" + this.x + ", y=" + this.y);
		}
	}
}
