/*
 * Unity component whose Start and Update methods are both empty.
 */
using UnityEngine;

namespace Common.Lobby
{
    public class HousingFurniture : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
