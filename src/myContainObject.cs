/*
 * Spawns one enemy after a random delay of minTime to maxTime seconds, using the location 1 prefab
 * in location 1 and the other prefab anywhere else. Nothing spawns outside the current location,
 * and only the index is saved.
 */
using System.Collections;
using UnityEngine;

public class myContainObject : Fabric {

  [SerializeField]
  private ScrEnemy EnemyLoc_1;
  [SerializeField]
  private ScrEnemy EnemyLoc_3;

  public float minTime = 1f, maxTime = 3f;
  public string nameInstant = "Enemy";

  private IEnumerator StartInstant(float delay)
  {
    yield return new WaitForSeconds(delay);
    if (!Player.LocationCurrent || EnemyLoc_1 == null || EnemyLoc_3 == null) yield break;
    ScrEnemy instEnemy = Instantiate(Player.currentLocation == 1 ? EnemyLoc_1 : EnemyLoc_3) as ScrEnemy;
    instEnemy.StartInit(nameInstant, pIndex, gameObject);
  }

  void Start()
  {
    StartCoroutine(StartInstant(Random.Range(minTime, maxTime)));
  }

  public override void InitStartSettings(int val)
  {
    base.InitStartSettings(val);
  }

  public override string RetSaveInfo()
  {
    return pIndex.ToString();
  }
}
