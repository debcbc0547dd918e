/*
 * Holds two grids of A* path nodes and exposes the last awakened component through Instance. The
 * main grid is read by SurroundingNodes, GetCost and GetNode, and the enemy grid is read only by
 * GetEnemyCost and GetEnemyNode. SetMapSize must run before any other call, because it allocates
 * both grids. Cells stay null until a Set call or SurroundingNodes creates a node there, and both
 * missing and off-map cells read as cost 0.
 */
using UnityEngine;
using System.Collections.Generic;

//  Used for A* pathfinding. Basic map data. Mainly to obtain moving cost for nodes
public class DynamicMap : MonoBehaviour
{
    public static DynamicMap Instance;
    
    AStar.PathNode[,] _map;
    AStar.PathNode[,] _enemyMap;
    int _mapWidth;
    int _mapHeight;

    void Awake()
    {
        Instance = this;
    }

    public void SetMapSize(int width, int height)
    {
        // Reallocating drops every node set before, so each cell of both grids is null again.
        _map = new AStar.PathNode[width, height];
        _enemyMap = new AStar.PathNode[width, height];
        _mapHeight = height;
        _mapWidth = width;
    }

    /// <summary>
    /// Returns the node at (x, y) and its eight neighbours, keeping their stored costs; cells never
    /// set get a node of cost 0, and cells off the map are left out.
    /// </summary>
    public AStar.PathNode[] SurroundingNodes(int x, int y)
    {
        List<AStar.PathNode> retVal = new List<AStar.PathNode>();

        // At a corner such as (0, 0), only (0,0), (0,1), (1,0) and (1,1) pass the bounds check, so
        // four nodes are returned.
        for (int i = x - 1; i <= x + 1; ++i)
        {
            for (int j = y - 1; j <= y + 1; ++j)
            {
                // For an unset cell, SetNode stores a new cost-0 node in the grid, so later
                // GetNode calls return that same node instead of null.
                if (i >= 0 && i < _mapWidth && j >= 0 && j < _mapHeight)
                    retVal.Add(_map[i, j] ?? SetNode(i, j, 0));
            }
        }

        return retVal.ToArray();
    }

    public AStar.PathNode SetNode(int x, int y, int cost = 0)
    {
        // Off-map coordinates return null and leave the grid unchanged. An in-map call replaces
        // any existing node with a new object rather than updating the old one.
        if (x > _mapWidth - 1 || x < 0)
        {
            return null;
        }
        if (y > _mapHeight - 1 || y < 0)
        {
            return null;
        }

        _map[x, y] = new AStar.PathNode();
        _map[x, y].Position = new IntVector2(x, y);
        _map[x, y].Cost = cost;

        return _map[x, y];
    }

    public int GetCost(int x, int y)
    {
        // An off-map cell reports cost 0, the same as an unset cell, so a caller can't tell the
        // two apart from the cost.
        if (x > _mapWidth - 1 || x < 0 || y > _mapHeight - 1 || y < 0)
        {
            return 0;
        }
        if (_map[x, y] != null)
            return _map[x, y].Cost;
        
        return 0;
    }

    public AStar.PathNode GetNode(int x, int y)
    {
        // The caller must pass in-map coordinates: unlike GetCost there is no range check here,
        // and an unset cell yields null.
        return _map[x, y];
    }

    /// <summary>
    /// Works like SetNode but writes to the enemy grid, which SurroundingNodes never reads.
    /// </summary>
    public AStar.PathNode SetEnemyNode(int x, int y, int cost = 0)
    {
        if (x > _mapWidth - 1 || x < 0)
        {
            return null;
        }
        if (y > _mapHeight - 1 || y < 0)
        {
            return null;
        }

        _enemyMap[x, y] = new AStar.PathNode();
        _enemyMap[x, y].Position = new IntVector2(x, y);
        _enemyMap[x, y].Cost = cost;

        return _enemyMap[x, y];
    }

    public int GetEnemyCost(int x, int y)
    {
        if (x > _mapWidth - 1 || x < 0 || y > _mapHeight - 1 || y < 0)
        {
            return 0;
        }
        if (_enemyMap[x, y] != null)
            return _enemyMap[x, y].Cost;

        return 0;
    }

    public AStar.PathNode GetEnemyNode(int x, int y)
    {
        return _enemyMap[x, y];
    }
}
