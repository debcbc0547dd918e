/*
 * Places the goal hatch, the start ladder and the enemies into a generated partition tree, loading
 * each prefab from Resources under the root container. PopulateRooms runs goal, then start, then
 * enemies, because the start is chosen far from the goal and enemies avoid the start. PlaceBoss
 * places a start without a ladder and one boss. Both hand their enemy list to
 * LevelGenerator.Instance. Prefab paths come from the player's monster and boss seed lists,
 * indexed by the number of bosses killed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomPopulator : MonoBehaviour
{
    private const string GOAL = "Environment/hatch";
    private const string LAVA = "Lava";

    // PRIVATE:
    private BSPLeaf     _rootLeaf;
    private IntVector2  _goalPosition;
    private IntVector2  _startPosition;
    private Transform    _rootContainer;

    #region Properties
    public IntVector2 GoalPosition
    {
        get { return _goalPosition; }
    }

    public IntVector2 StartPosition
    {
        get { return _startPosition; }
    }
    #endregion

    public void PopulateRooms(BSPLeaf rootLeaf)
    {
		_rootContainer = GameObject.FindGameObjectWithTag("Root Container").transform;
        _rootLeaf = rootLeaf;

        PlaceGoal();
        PlaceStart();
        PlaceEnemies();
    }

    public void PlaceBoss(BSPLeaf rootLeaf)
    {
		_rootContainer = GameObject.FindGameObjectWithTag("Root Container").transform;
        _rootLeaf = rootLeaf;

        PlaceStart(false);

        IntVector2 pos = _rootLeaf.GetRandomPoint();

        GameObject enemy = InstantiateResource(BossPath(), pos, true);
        // The boss cell's y is negated for DynamicMap, and the cell is set to cost 100.
        DynamicMap.Instance.SetNode(pos.x, pos.y * -1, 100);

        List<Enemy> enemies = new List<Enemy>();
        enemies.Add(enemy.GetComponent<Enemy>());

        LevelGenerator.Instance.Enemies = enemies;
    }

    /// <summary>
    /// Instantiates the resource.
    /// </summary>
    /// <param name="resourceName">The path to the resource name</param>
    /// <param name="pos">The position.</param>
    /// <param name="useOffset">Use offset?</param>
    private GameObject InstantiateResource(string resourceName, IntVector2 pos, bool useOffset = true)
    {
        // The loaded prefab is parented to the root container, and its position is assigned
        // afterwards.
        GameObject res = Instantiate(Resources.Load(resourceName, typeof(GameObject)), _rootContainer) as GameObject;
        Vector3 place = LevelGenerator.GridToWorldOffset(pos);

        // The +1/-1 shift matches the offset Init applies to the temporary level geometry: grid
        // (4, 6) lands at (5.5, 0, 4.5) instead of (4.5, 0, 5.5).
        if (useOffset)
        {
            place.x += 1;
            place.z -= 1;
        }

        res.transform.position = place;
        return res;
    }

    private void PlaceGoal()
    {
        // Get goal position:
        _goalPosition = _rootLeaf.GetRandomLeaf().SectionCenter();
        InstantiateResource(GOAL, _goalPosition, false);
    }

    private void PlaceStart(bool placeLadder = true)
    {
        // Twenty random section centres are sampled, and the one farthest from _goalPosition wins.
        // Ties keep the earlier sample, and if every distance is 0 the first sample is used.
        IntVector2[] potentialStartPositions = new IntVector2[20];

        // Generate potential start points:
        for (int i = 0; i < potentialStartPositions.Length; ++i)
        {
            potentialStartPositions[i] = _rootLeaf.GetRandomLeaf().SectionCenter();
        }

        // Find the point farthest from the goal:
        IntVector2 farthestPoint = potentialStartPositions[0];
        float dist              = 0;

        for (int i = 0; i < potentialStartPositions.Length; ++i)
        {
            float tempDist = (potentialStartPositions[i] - _goalPosition).Magnitude();

            if (tempDist > dist)
            {
                dist = tempDist;
                farthestPoint = potentialStartPositions[i];
            }
        }

        _startPosition = farthestPoint;

        if (placeLadder)
            InstantiateResource("Environment/ladder", _startPosition, false);
    }

    private string EnemyPath()
    {
        // Have a chance of fetching enemies from the past:
        int kills = PlayerData.Instance.Stats.BossesKilled;
        // One time in four, the enemy tier is drawn uniformly from 0 up to the bosses killed,
        // inclusive, so earlier tiers reappear. MonsterSeeds needs an entry at index BossesKilled.
        if (Random.value < 0.25f)
        {
            kills = Random.Range(0, kills + 1);
        }

        return "Enemies/" + PlayerData.Instance.Stats.MonsterSeeds[kills].ToString();
    }

    private string BossPath()
    {
        // BossSeeds is indexed by bosses killed, so it needs an entry for the current count.
        int bossSeed = PlayerData.Instance.Stats.BossSeeds[PlayerData.Instance.Stats.BossesKilled];
        return "Enemies/Bosses/" + bossSeed.ToString();
    }

    private void PlaceEnemies()
    {
        List<Enemy> enemies = new List<Enemy>();

        foreach (BSPLeaf child in _rootLeaf.AllRooms())
        {
            int area = child.RoomSize.x * child.RoomSize.y;

            // Place a random number of enemies:
            if (Random.value < 0.8f && child.Children == null)
            {
                // Random.Range excludes its maximum: a 10 by 10 room has area / 26 = 3 and gets 1
                // or 2 enemies.
                int numEnemies = Random.Range(1, area / 26);
                IntVector2[] enemyPositions = child.GetRandomPoint(numEnemies);

                foreach (IntVector2 p in enemyPositions)
                {
                    // A point within 2 cells of the start on either axis alone is skipped, so
                    // whole bands of rows and columns around the start stay empty.
                    if (Mathf.Abs(StartPosition.x - p.x) < 2) continue;
                    if (Mathf.Abs(StartPosition.y - p.y) < 2) continue;

                    GameObject enemy = InstantiateResource(EnemyPath(), p); 
                    Enemy eScript = enemy.GetComponent<Enemy>();

                    // Only prefabs with an Enemy component are listed and unlocked, but the map
                    // node below is set either way.
                    if (eScript != null)
                    {
                        enemies.Add(eScript);
                        PlayerData.Instance.Stats.UnlockEnemy(eScript.Type);
                    }

                    // DynamicMap takes y negated, and each placed enemy's cell is set to cost 0.
                    DynamicMap.Instance.SetNode(p.x, p.y * -1, 0);
                }

            }
        }

        // Give the level generator the enemies!
        LevelGenerator.Instance.Enemies = enemies;
    }
}
