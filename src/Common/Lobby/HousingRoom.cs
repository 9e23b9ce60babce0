/*
 * Empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
 
namespace Common.Lobby
{
      public class HousingRoom : MonoBehaviour
      {
            public HousingRoom()
            {}

            private void Start()
            {}
 
            private void Update()
            {}
      }
}
