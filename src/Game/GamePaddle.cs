/*
 * Moves its object to a given height, keeping its x and setting z to 0, and logs the call and the
 * resulting z.
 */
using UnityEngine;

namespace Game
{
    public class GamePaddle : MonoBehaviour
    {
        public void SetFirstPosition(float fY)
        {
            Debug.Log("SetFirstPosition");
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, fY, 0.0f);

            Debug.Log("z : " + gameObject.transform.position.z);
        }
    }
}
