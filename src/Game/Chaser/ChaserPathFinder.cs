/*
 * Builds a unit-weight graph from each cell's neighbour links, skipping null and self links, and
 * answers shortest-path queries. initialize must run before findPath, and again whenever cells are
 * removed.
 */
using System.Collections.Generic;

namespace Game.Chaser
{
	public class ChaserPathFinder
	{
		private Graph _currentGraph;
		public ChaserPathFinder()
		{
		}

		public void initialize(ChaserCellData[] _cells)
		{
			_currentGraph = new Graph();
			Dictionary<ChaserCellData, int> _neighbors;
			foreach (ChaserCellData _c in _cells)
			{
				_neighbors = new Dictionary<ChaserCellData, int>();
				foreach (ChaserCellData _n in _c.neighbors)
				{
					if (_n != null && _n != _c)
					{
						_neighbors[_n] = 1;
					}
				}
				_currentGraph.add_vertex(_c, _neighbors);
			}
		}

		public List<ChaserCellData> findPath(ChaserCellData _start, ChaserCellData _goal)
		{
			return _currentGraph.shortest_path(_start, _goal);
		}
	}
}
