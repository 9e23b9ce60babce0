/*
 * Whenever a countdown runs out, spawns a random prefab from itemsToGenerate at a random x and y
 * 9, then restarts the countdown with a random delay.
 */
using UnityEngine;

namespace Game
{
  public class ItemGenerator : MonoBehaviour
  {
    // Inspector variables
    public GameObject[] itemsToGenerate;
    public float minDelayToGenerate = 0.2f;
    public float maxDelayToGenerate = 0.5f;
    public float generationIncrementFactor = 0.03f;
    public float minSpawnX = -4f;
    public float maxSpawnX = 4f;

    private float _generationDelay = 1f;
    private float _timeMultiplier = 1f;

    private void FixedUpdate()
    {
      // The countdown runs even when the game is not playing, but its rate grows only during play.
      // With factor 0.03, 100 seconds of play raise the multiplier to 4, so delays pass four times
      // faster.
      _generationDelay -= Time.fixedDeltaTime * _timeMultiplier;

      if (GameControl.isPlaying())
      {
        _timeMultiplier += generationIncrementFactor * Time.fixedDeltaTime;
      }

      if (_generationDelay <= 0f)
      {
        _generationDelay = Random.Range(minDelayToGenerate, maxDelayToGenerate);
        generateItem();
      }
    }

    private GameObject selectItem()
    {
      if (itemsToGenerate.Length > 0)
      {
        return itemsToGenerate[Random.Range(0, itemsToGenerate.Length)];
      }

      return null;
    }

    private void generateItem()
    {
      GameObject itemSelected = selectItem();

      if (itemSelected != null)
      {
        Vector3 pos = Vector3.zero;
        pos.x = Random.Range(minSpawnX, maxSpawnX);
        pos.y = 9f;

        GameObject item = Instantiate(itemSelected, pos, Quaternion.identity);
      }
    }
  }
}
