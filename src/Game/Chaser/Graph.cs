/*
 * A weighted directed graph of cells with a Dijkstra shortest-path search. Each add_vertex call
 * sets one cell's outgoing edges and their costs. shortest_path returns the cells from finish back
 * toward start, without start. It returns null when the search runs out of reachable cells before
 * reaching finish, or when finish is not a vertex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Chaser
{
	class Graph
	{
		private Dictionary<ChaserCellData, Dictionary<ChaserCellData, int>> vertices = new Dictionary<ChaserCellData, Dictionary<ChaserCellData, int>>();

		public Graph(){}
		public void add_vertex(ChaserCellData cell, Dictionary<ChaserCellData, int> edges)
		{
			// Replaces any edges stored earlier for the same cell.
			vertices [cell] = edges;
		}
		public List<ChaserCellData> shortest_path(ChaserCellData start, ChaserCellData finish)
		{
			var previous = new Dictionary<ChaserCellData, ChaserCellData>();
			var distances = new Dictionary<ChaserCellData, int>();
			var nodes = new List<ChaserCellData>();

			List<ChaserCellData> path = null;

			foreach(var vertex in vertices)
			{
				if(vertex.Key == start)
				{
					distances[vertex.Key] = 0;
				}
				else
				{
					distances[vertex.Key] = int.MaxValue;
				}

				nodes.Add(vertex.Key);
			}

			while(nodes.Count != 0)
			{
				// Sorting the whole list each round brings the closest unvisited cell to the
				// front.
				nodes.Sort((x, y) => distances[x] - distances[y]);

				var smallest = nodes[0];
				nodes.Remove(smallest);

				// Finish equal to start gives an empty list, and so does an unreachable finish
				// that happens to be popped at int.MaxValue.
				if(smallest == finish)
				{
					path = new List<ChaserCellData>();

					while(previous.ContainsKey(smallest))
					{
						path.Add(smallest);
						smallest = previous[smallest];
					}

					break;
				}

				// All remaining cells are unreachable, so the search stops.
				if(distances[smallest] == int.MaxValue)
				{
					break;
				}

				foreach(var neighbor in vertices[smallest])
				{
					// A neighbor that was never added as a vertex has no distance entry, so the
					// lookup throws and that edge is skipped.
					try
					{
						var alt = distances[smallest] + neighbor.Value;
						if(alt < distances[neighbor.Key])
						{
							distances[neighbor.Key] = alt;
							// Records the step that gave the best distance; the path is rebuilt by
							// following these links back from finish.
							previous[neighbor.Key] = smallest;
						}
					}
					catch(Exception)
					{
					}
				}
			}

			return path;
		}
	}
}
