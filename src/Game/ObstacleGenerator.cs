/*
 * Spawns obstacles on a countdown whose rate grows during play, in the same way as the item
 * spawner. It also has a tutorial mode, switched on by setAsTutorialMode. In that mode the
 * countdown for the first five spawns runs at 0.4 times the normal rate. The first three spawns
 * are placed in a fixed row, given a highlight child and slowed down.
 */
using UnityEngine;

namespace Game
{
  public class ObstacleGenerator : MonoBehaviour
  {
    // Inspector variables
    public GameObject[] itemsToGenerate;
    public float minDelayToGenerate = 0.2f;
    public float maxDelayToGenerate = 0.5f;
    public float difficultyIncrementFactor = 0.03f;
    public float minSpawnX = -4f;
    public float maxSpawnX = 4f;

    private float _generationDelay = 2f;
    private float _timeMultiplier = 1f;

    private int _spawnedAmount = 0;
    private bool _isTutorialMode = false;

    private void FixedUpdate()
    {
      if (_isTutorialMode && _spawnedAmount < 5)
      {
        _generationDelay -= Time.fixedDeltaTime * _timeMultiplier * 0.4f;
      }
      else
      {
        _generationDelay -= Time.fixedDeltaTime * _timeMultiplier;
      }


      if (GameControl.isPlaying())
      {
        _timeMultiplier += difficultyIncrementFactor * Time.fixedDeltaTime;
      }

      if (_generationDelay <= 0f)
      {
        _generationDelay = Random.Range(minDelayToGenerate, maxDelayToGenerate);
        generateItem();
      }
    }

    public GameObject highlightObject;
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

        if (_isTutorialMode && _spawnedAmount < 3)
        {
          // _spawnedAmount values 0, 1 and 2 give x positions of -2.5, 0 and 2.5.
          pos.x = 2.5f * (_spawnedAmount - 1);
        }

        GameObject item = Instantiate(itemSelected, pos, Quaternion.identity);

        if (_isTutorialMode && _spawnedAmount < 3)
        {
          Instantiate(highlightObject, item.transform);
          ItemMovement mv = item.GetComponent<ItemMovement>();

          if (mv != null)
          {
            // This runs right after Instantiate, before the new item's Start reads these speeds,
            // so the threefold slowdown takes effect.
            mv.minSpeed /= 3.0f;
            mv.maxSpeed /= 3.0f;
          }
        }

        // Counts only real spawns, so an empty prefab list never advances the tutorial steps.
        _spawnedAmount++;
      }
    }

    public void setAsTutorialMode()
    {
      _isTutorialMode = true;
    }
  }
}
