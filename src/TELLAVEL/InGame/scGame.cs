/*
 * Component with an empty Awake, so it adds no behavior of its own.
 */
using UnityEngine;

namespace TELLAVEL.InGame
{
public class scGame : MonoBehaviour 
{
		void Awake()
		{
		}
}
}
