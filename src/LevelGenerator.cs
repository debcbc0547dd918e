/*
 * Builds a grid dungeon from a binary space partition and is the scene-wide access point to it
 * through the static Instance. Init sizes both pathfinding grids and the dynamic map, generates
 * the partition tree and builds its rooms and corridors as temporary geometry. It then probes
 * every cell with a downward raycast: hits become floor tiles and misses become walls, and each
 * cell is registered as a node on both AStar grids. RoomPopulator, created in Start, then places
 * the goal, start and enemies, and the enemy list it hands back is what GetClosestEnemy searches.
 * Static helpers convert between grid cells and world positions; in tile placement, grid y runs
 * along negative world z.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The "starting" point of the level. This class will handle the dungeon generation.
/// </summary>
public class LevelGenerator: MonoBehaviour
{
    // PUBLIC
    public GameObject[]         _floorDecoPrefab;
    public GameObject[]         _floorPrefab;
    public GameObject           _wallPrefab;
    public GameObject           _testPrefab;
    public GameObject           _corridorPrefab;
    public GameObject           _centerPrefab;
    /// <summary>
    /// Set in Awake, so static callers reach the last LevelGenerator that woke.
    /// </summary>
    public static LevelGenerator Instance;

    // PRIVATE
    private BSPLeaf             _rootLeaf;      // The Root of the tree.
    private int                 _width;              // The Width of the dungeon.
    private int                 _height;              // The height of the dungeon.
    private GameObject          _roomPopulatorGo;
    private RoomPopulator       _roomPopulator;
    private Transform           _rootContainer;
    /// <summary>
    /// RoomPopulator fills this after Init, and GetClosestEnemy iterates it.
    /// </summary>
    private List<Enemy>         _enemies;

    #region Properties
    public List<Enemy> Enemies
    {
        get { return _enemies; }
        set { _enemies = value; }
    }

    /// <summary>
    /// Runs numEnemies selection passes. Each pass picks the nearest living enemy whose type has a
    /// non-negative behaviour value and that no earlier pass has taken. Example: with distances 3,
    /// 5 and 8 and numEnemies 2, the first pass picks 3, Contains then rules it out, and the second
    /// pass picks 5. Fewer than numEnemies entries come back when candidates run out.
    /// </summary>
    public Enemy[] GetClosestEnemy(int numEnemies = 1, float minRange = 0)
    {
        Transform playerTransform = GameObject.FindGameObjectWithTag("Player Collider").transform;
        List<Enemy> enemies = new List<Enemy>();
        List<Enemy> temp = Enemies;

        for (int i = 0; i < numEnemies; ++i)
        {
            // Sentinel start distance; any enemy nearer than 99999 units replaces it.
            float dist = 99999f;
            Enemy curEnemy = null;

            foreach (Enemy e in temp)
            {
                // Enemies whose type carries a negative behaviour value are skipped in every pass.
                if (PlayerData.Instance.Behaviour.GetBehaviourValueByType(e.Type) < 0)
                    continue;

                if (e.IsDead)
                    continue;

                float curDist = (e.transform.position - playerTransform.position).magnitude;

                if ( curDist < dist && !enemies.Contains(e) )
                {
                    curEnemy = e;
                    dist = curDist;
                }
            }

            // With a nonzero minRange, a pass adds its pick only if it is closer than minRange.
            // With zero, every pass that found one adds its pick.
            if (minRange != 0 && dist < minRange)
                enemies.Add(curEnemy);
            else if (minRange == 0 && curEnemy != null)
                enemies.Add(curEnemy);
        }

        return enemies.ToArray();
    }

    public int Width
    {
        get { return _width; }
    }

    public int Height
    {
        get { return _height; }
    }
    #endregion
    #region main
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        // RoomPopulator lives on its own new GameObject. Init uses _roomPopulator, so Init must
        // run after this Start.
        _roomPopulatorGo = new GameObject();
        _roomPopulatorGo.AddComponent<RoomPopulator>();
        _roomPopulator = _roomPopulatorGo.GetComponent<RoomPopulator>();
    }
    #endregion
    public IntVector2 GoalPosition()
    {
        return _roomPopulator.GoalPosition;
    }

    public IntVector2 StartPosition()
    {
        return _roomPopulator.StartPosition;
    }
    /// <summary>
    /// Maps grid x to world x and grid y to world z with no sign change, on the ground plane y = 0.
    /// </summary>
    public static Vector3 GridToWorld(IntVector2 gridPosition)
    {
        Vector3 result = Vector3.zero;
        result.x = gridPosition.x;
        result.z = gridPosition.y;

        return result;
    }

    /// <summary>
    /// Shifts to the cell centre that BuildTiles probes when the y passed in is already negative:
    /// grid (2, -3) becomes (2.5, 0, -3.5), the probe point of cell x 2, y 3.
    /// </summary>
    public static Vector3 GridToWorldOffset(IntVector2 gridPosition)
    {
        Vector3 result = GridToWorld(gridPosition);
        result.x += 0.5f;
        result.z -= 0.5f;

        return result;
    }

    /// <summary>
    /// Reverses the BuildTiles placement. x drops the half-cell offset and truncates, and y has the
    /// truncated z + 0.5 subtracted from it. For world x 2.5 and z -3.5, x is 2 and y changes by
    /// +3.
    /// </summary>
    public static IntVector2 WorldToGridOffset(Vector3 worldPosition)
    {
        IntVector2 result = new IntVector2();

        result.x = (int)(worldPosition.x - 0.5f);
        result.y -= (int)(worldPosition.z + 0.5f);

        return result;
    }

    private Vector3 IntVec2ToVec3(IntVector2 v)
    {
        Vector3 r = Vector3.zero;
        r.x = v.x;
        r.z = v.y;
        return r;
    }

    /// <summary>
    /// GenerateRandomDungeon generates a random room using a simple Binary Space Partitioning
    /// algorithm
    /// </summary>
    /// <param name="width">The width of the level.</param>
    /// <param name="height">The height of the level.</param>
    /// <param name="splits">The amount of room splits.</param>
    /// <param name="rootLeaf">The split container to start a split off of.</param>
    private void GenerateRandomDungeon(int width, int height, int splits, BSPLeaf rootLeaf)
    {
        // Set the size.
        _rootLeaf.SectionSize = new IntVector2(_width, _height);
        // Sizes come from the _width and _height fields, so Init must assign them before calling
        // this. Section and room both start out covering the whole level.
        _rootLeaf.RoomSize = new IntVector2(_width, _height);
        _rootLeaf.SectionPosition = new IntVector2(0, 0);
        _rootLeaf.RoomPosition = new IntVector2(0, 0);

        // Split
        if (splits > 0) _rootLeaf.Split(Random.value > 0.5f, true);
        // Only the first split gets a random orientation flag and a true second flag; the other
        // splits-1 calls pass false, false. Example: splits 3 makes 1 + 2 split calls, and splits
        // 0 leaves the root as a single section.
        for (int i = 0; i < splits-1; ++i) _rootLeaf.Split(false, false);
        // Room sizes are randomized inside their sections before corridors are made between them.
        _rootLeaf.RandomizeSize();
        _rootLeaf.MakeCorridor();
    }

    /// <summary>
    /// Initalize the level.
    /// </summary>
    /// <param name="width">The width of the level.</param>
    /// <param name="height">The height of the level.</param>
    /// <param name="splits">The amount of splits to run.</param>
    public void Init(int width, int height, int splits, AStar aStar, bool boss = false)
    {
		_rootContainer = GameObject.FindGameObjectWithTag("Root Container").transform;
        _width = width;
        _height = height;
        // Both AStar grids and the dynamic map are sized width + 2 by height + 2, so a 20 by 10
        // level gives 22 by 12.
        aStar.SetMapSize(_width+2, _height+2);
        DynamicMap.Instance.SetMapSize(_width+2, _height+2);

        AStar enemyStar = GameObject.FindGameObjectWithTag("Enemy AStar").GetComponent<AStar>();
        enemyStar.SetMapSize(_width + 2, _height + 2);

        // A fresh tree replaces any previous one, so the section and room queries reflect only the
        // latest Init.
        _rootLeaf = new BSPLeaf();
        GenerateRandomDungeon(width, height, splits, _rootLeaf);

        GameObject tempRoot = new GameObject();
        tempRoot.name       = "Temp Container";
        tempRoot.transform.parent = _rootContainer;

        // The the root leaf
        _rootLeaf.Build(_testPrefab, tempRoot);
        _rootLeaf.BuildCenterCursor(_centerPrefab, tempRoot);
        _rootLeaf.BuildCorridor(_corridorPrefab, tempRoot);

        // The temporary layout is shifted one unit along +x and -z before BuildTiles probes it.
        // RoomPopulator applies the same shift when it places enemies and the boss.
        Vector3 offset = tempRoot.transform.position;
        offset.x++;
        offset.z--;

        tempRoot.transform.position = offset;

        // BuildTiles detects floor by raycasting against the temporary layout. It must therefore
        // run after the build and offset above, and before the layout is deactivated below.
        BuildTiles(_width, _height, aStar);

        tempRoot.SetActive(false);

        // Normal levels get a goal, a start and enemies. Boss levels get a start and a single
        // boss, with no goal placed.
        if (!boss)
            _roomPopulator.PopulateRooms(_rootLeaf);
        else
            _roomPopulator.PlaceBoss(_rootLeaf);
    }

    /// <summary>
    /// Needs a tree built by Init with at least one section. The exclusive upper bound of
    /// Random.Range keeps the index inside the list.
    /// </summary>
    public IntVector2 RandomSectionCenter()
    {
        List<IntVector2> centers = _rootLeaf.AllSectionCenters();
        return centers[Random.Range(0, centers.Count)];
    }

    public List<IntVector2> AllSectionCenters()
    {
        return _rootLeaf.AllSectionCenters();
    }

    public List<IntVector2> AllRoomCenters()
    {
        return _rootLeaf.AllRoomCenters();
    }

    /// <summary>
    /// Builds the level tiles.
    /// </summary>
    /// <param name="width">The width of the level.</param>
    /// <param name="height">The height of the level.</param>
    /// <param name="aStar">The aStar.</param>
    private void BuildTiles(int width, int height, AStar aStar = null)
    {
        GameObject testPlane = new GameObject();
        testPlane.transform.position = Vector3.up;

        GameObject container = new GameObject();
        container.transform.parent = _rootContainer;

        AStar enemyAStar = GameObject.FindGameObjectWithTag("Enemy AStar").GetComponent<AStar>();

        // Probes a five-cell margin beyond every side: with width 20, x runs from -5 to 25, which
        // is 31 columns.
        for (int x = -5; x < width + 6; ++x)
        {
            for (int y = -5; y < height + 6; ++y)
            {
                // The probe point is the cell centre, one unit above ground. The 2-unit downward
                // ray reaches y = -1.
                Vector3 cPos = new Vector3(x + 0.5f, 1f, -y - 0.5f);

                testPlane.transform.position = cPos;
                Vector3 floorPos = testPlane.transform.position;
                floorPos.y = 0;

                // A hit means the temporary layout covers this cell, so the cell becomes floor
                // with node cost 1 on both the passed and the enemy AStar grids.
                if (Physics.Raycast(testPlane.transform.position, Vector3.down, 2f))
                {
                    // Choose Random Floor Tile:
                    int cTileIndex = Random.Range(0, _floorPrefab.Length);
                    // The rotation index stays 0, so every floor tile has the same orientation and
                    // only the tile prefab varies.
                    int cRotIndex = 0;
                    Vector3 eAngles = Vector3.zero;
                    eAngles.x = -90f;
                    eAngles.y = (90 * cRotIndex);

                    // Instantiate The Tile:
                    GameObject floor = Instantiate(_floorPrefab[cTileIndex], floorPos, Quaternion.Euler(eAngles));
                    floor.name = "Floor";
                    floor.transform.parent = container.transform;

                    aStar.CreateNode(x, y, 1);
                    enemyAStar.CreateNode(x, y, 1);

                    // About one floor cell in twenty also gets a decoration. It is parented
                    // straight to the root container and given a random yaw of 0 to 358 degrees.
                    if (Random.value < 0.05f)
                    {
                        int decoIndex = Random.Range(0, _floorDecoPrefab.Length);
                        Vector3 newRot = Vector3.zero;
                        newRot.y = Random.Range(0, 359);

                        GameObject deco = Instantiate(_floorDecoPrefab[decoIndex], floorPos, Quaternion.Euler(newRot), _rootContainer);
                    }
                } else
                {
                    // Choose a random wall:
                    int cRotIndex = Random.Range(0, 4);
                    Vector3 eAngles = Vector3.zero;
                    eAngles.x = -90f;
                    eAngles.y = (90 * cRotIndex);

                    // Instantiate The Wall:
                    GameObject wall = Instantiate(_wallPrefab, floorPos, Quaternion.Euler(eAngles));
                    wall.name = "Wall";
                    wall.transform.parent = container.transform;

                    aStar.CreateNode(x, y, 999);
                    enemyAStar.CreateNode(x, y, 999);
                }
            }
        }
    }
}
