/*
 * Builds a dungeon layout by binary space partition on an integer grid, where each area starts at
 * its Position and extends toward positive x and negative y. Split cuts a leaf into two child
 * sections; on a node that is already split it passes the call down, so each further call adds one
 * level. RandomizeSize then shrinks each leaf's room inside its section, and MakeCorridor records
 * one corridor per internal node. The Build methods turn the tree into GameObjects by mapping grid
 * x,y to world x,z, and the All methods gather nodes or centers in preorder.
 */
using UnityEngine;

using System.Collections.Generic;

public class BSPLeaf : Object
{
    /// <summary>
    /// Corridor footprint in grid cells. MakeCorridor sets Position to the first child's section
    /// center and sets one Size axis to 1, giving a straight strip.
    /// </summary>
    public struct Corridor
    {
        public IntVector2 Size;
        public IntVector2 Position;
    }

    /// <summary>
    /// SectionSize and SectionPosition describe the partition cell. RoomSize and RoomPosition are
    /// set equal to them by Split, and become the smaller room inside the cell after RandomizeSize.
    /// </summary>
    public IntVector2 SectionSize;
    public IntVector2 RoomSize;
    public IntVector2 SectionPosition;
    public IntVector2 RoomPosition;

    public Corridor CorridorConnection;

    /// <summary>
    /// Null on a leaf. After Split it holds exactly two children: index 0 at the section's Position
    /// and index 1 past the cut.
    /// </summary>
    public BSPLeaf[] Children;
    /// <summary>
    /// True means the cut runs across x, so the children sit side by side. The value is drawn again
    /// on every Split call.
    /// </summary>
    public bool SplitWidthOrHeight;

    /// <summary>
    /// Once true, further Split calls recurse into Children instead of cutting this node again.
    /// </summary>
    bool _isSplit = false;

    /// <summary>
    /// Walks down by a fair coin at each level until it reaches a leaf, so leaves nearer the root
    /// are picked more often. If one child is a leaf and the other is split once more, the shallow
    /// leaf has a 1/2 chance and each deeper leaf has 1/4.
    /// </summary>
    public BSPLeaf GetRandomLeaf()
    {
        if (Children == null)
        {
            return this;
        }

        int rando = Random.value > .5f ? 0 : 1;

        return Children[rando].GetRandomLeaf();
    }

    /// <summary>
    /// Draws count random cells, then drops repeats so that every distinct cell remains exactly
    /// once. The array can therefore be shorter than count.
    /// </summary>
    public IntVector2[] GetRandomPoint(int count)
    {
        List<IntVector2> ivList = new List<IntVector2>();

        for (int i = 0; i < count; i++)
            ivList.Add(GetRandomPoint());

        List<IntVector2> pointsToBeRemoved = new List<IntVector2>();
        for (int index = 0; index < ivList.Count; index++)
        {
            IntVector2 point = ivList[index];
            // Each point queues an equal earlier point for removal, and List.Remove deletes the
            // first match. So [A, B, A] becomes [B, A], and [A, A, A] becomes [A].
            for (int i = 0; i < index; i++)
            {
                IntVector2 p = ivList[i];

                if (point.x == p.x && point.y == p.y)
                {
                    pointsToBeRemoved.Add(p);
                    break;
                }
            }
        }
        foreach (IntVector2 remove in pointsToBeRemoved)
            ivList.Remove(remove);

        return ivList.ToArray();
    }
    /// <summary>
    /// Int Random.Range excludes its maximum. So x falls from RoomPosition.x to RoomPosition.x +
    /// RoomSize.x - 1, and y from RoomPosition.y - RoomSize.y + 1 to RoomPosition.y; y is
    /// subtracted because rooms extend toward negative y.
    /// </summary>
    public IntVector2 GetRandomPoint()
    {
        IntVector2 roomPos = RoomPosition;

        roomPos.x += Random.Range(0, RoomSize.x);
        roomPos.y -= Random.Range(0, RoomSize.y);

        return roomPos;
    }

    /// <summary>
    /// On an unsplit node this cuts the section in two; on a split node it forwards the call to
    /// both children. So n calls on the root give a full tree with 2^n leaves.
    /// </summary>
    public void Split(bool dir = false, bool firstSplit = false)
    {
        SplitWidthOrHeight = Random.value > 0.5;

        if (_isSplit)
        {

            Children[0].Split(false, false);
            Children[1].Split(false, false);

        }
        else
        {
            Children = new BSPLeaf[2];
            Children[0] = new BSPLeaf();
            Children[1] = new BSPLeaf();

            int whereCut;
            if (SplitWidthOrHeight)
            {
                // The cut stays within the middle half. A width of 40 gives whereCut 10 to 29,
                // since the int maximum is exclusive, so child 0 is 10 to 29 wide and child 1
                // takes the remaining 30 to 11.
                whereCut = Random.Range(SectionSize.x / 4, SectionSize.x - (SectionSize.x / 4));
                // Each child's room starts equal to its section; RandomizeSize shrinks it later.
                Children[0].RoomSize = Children[0].SectionSize = new IntVector2(whereCut, SectionSize.y);
                Children[0].RoomPosition = Children[0].SectionPosition = SectionPosition;

                Children[1].RoomSize = Children[1].SectionSize = new IntVector2(SectionSize.x - whereCut, SectionSize.y);
                Children[1].RoomPosition = Children[1].SectionPosition = new IntVector2(SectionPosition.x + whereCut, SectionPosition.y);

            }
            else
            {
                whereCut = Random.Range(SectionSize.y / 4, SectionSize.y - (SectionSize.y / 4));
                Children[0].RoomSize = Children[0].SectionSize = new IntVector2(SectionSize.x, whereCut);
                Children[0].RoomPosition = Children[0].SectionPosition = SectionPosition;

                Children[1].RoomSize = Children[1].SectionSize = new IntVector2(SectionSize.x, SectionSize.y - whereCut);
                // The second child lies toward negative y from the first, so its y is lowered by
                // the cut height.
                Children[1].RoomPosition = Children[1].SectionPosition = new IntVector2(SectionPosition.x, SectionPosition.y - whereCut);
            }

            _isSplit = true;
        }
    }

    /// <summary>
    /// Only leaves get rooms; internal nodes just recurse. The method reads RoomSize as the space
    /// available, so it expects RoomSize to still equal SectionSize as Split left it.
    /// </summary>
    public void RandomizeSize()
    {
        if (Children == null)
        {
            IntVector2 actualSize = new IntVector2();
            // Each side is drawn between half and the full section size, then rounded up: a width
            // of 20 that draws 14.3 becomes 15.
            float sx = Random.Range(SectionSize.x / 2f, SectionSize.x);
            float sy = Random.Range(SectionSize.y / 2f, SectionSize.y);
            actualSize.x = Mathf.CeilToInt(sx);
            actualSize.y = Mathf.CeilToInt(sy);

            IntVector2 vari = RoomSize - actualSize;

            RoomSize = actualSize;

            // vari is the slack left over, used to offset the room within its section. With 5
            // spare columns, x shifts by 0 to 4; y is drawn from 0 toward -vari.y because rooms
            // extend toward negative y.
            IntVector2 randomPos = new IntVector2(Random.Range(0, vari.x), Random.Range(0, -vari.y));
            RoomPosition = SectionPosition + randomPos;
        }
        else
        {
            for (int i = 0; i < Children.Length; i++)
            {
                Children[i].RandomizeSize();
            }
        }
    }

    /// <summary>
    /// Records on each internal node a corridor between its two children's section centers, then
    /// recurses into both children.
    /// </summary>
    public void MakeCorridor()
    {
        if (Children != null)
        {
            Corridor c = new Corridor();

            // Siblings from a horizontal cut share the center x, giving a vertical corridor one
            // cell wide; siblings from a vertical cut share the center y. Example: a parent at
            // (0,0) sized 40x20 and cut at 16 gives centers (9,-11) and (29,-11), so Size is
            // (20,1) starting at (9,-11).
            if (Children[1].SectionCenter().x == Children[0].SectionCenter().x)
            {
                c.Size.x = 1;
                c.Size.y = Mathf.Abs(Children[1].SectionCenter().y - Children[0].SectionCenter().y);
            }
            else if (Children[1].SectionCenter().y == Children[0].SectionCenter().y)
            {
                c.Size.y = 1;
                c.Size.x = Mathf.Abs(Children[1].SectionCenter().x - Children[0].SectionCenter().x);
            }

            c.Position = Children[0].SectionCenter();

            CorridorConnection = c;

            Children[0].MakeCorridor();
            Children[1].MakeCorridor();
        }
    }

    /// <summary>
    /// Takes the integer half of the section size from its Position, then shifts one cell in x and
    /// one toward negative y. A 24x20 section at (16,0) gives (29,-11).
    /// </summary>
    public IntVector2 SectionCenter()
    {
        IntVector2 center = SectionPosition;
        center.x += SectionSize.x / 2;
        center.y -= SectionSize.y / 2;
        center.y -= 1;
        center.x += 1;

        return center;
    }

    /// <summary>
    /// Spawns one prefab per internal node at its corridor start, mapping grid x,y to world x,z and
    /// scaling the x and y axes by the corridor size; leaves spawn nothing. MakeCorridor must run
    /// first, or CorridorConnection still holds its default.
    /// </summary>
    public void BuildCorridor(GameObject testPrefab, GameObject parentContainer)
    {
        if (Children != null)
        {
            GameObject cor = GameObject.Instantiate(testPrefab);
            cor.transform.position = new Vector3(CorridorConnection.Position.x, 0f, CorridorConnection.Position.y);
            cor.transform.localScale = new Vector3(CorridorConnection.Size.x, CorridorConnection.Size.y, 1f);
            cor.name = "Corridor";

            cor.transform.parent = parentContainer.transform;

            Children[0].BuildCorridor(testPrefab, parentContainer);
            Children[1].BuildCorridor(testPrefab, parentContainer);
        }
    }

    /// <summary>
    /// Places one prefab for each entry of AllRoomCenters, which includes internal nodes as well as
    /// leaves.
    /// </summary>
    public void BuildRoomCenters(GameObject prefab, GameObject parentContainer)
    {
        List<IntVector2> roomCenters = AllRoomCenters();
        foreach (IntVector2 center in roomCenters)
        {
            GameObject rc = GameObject.Instantiate(prefab);
            rc.transform.position = new Vector3(center.x, 0f, center.y);
            rc.name = "Room Center";

            rc.transform.parent = parentContainer.transform;
        }
    }

    /// <summary>
    /// Spawns one prefab per leaf at its room Position, scaled by RoomSize and given a random
    /// color.
    /// </summary>
    public void Build(GameObject testPrefab, GameObject parentContainer)
    {
        if (Children != null)
        {
            Children[0].Build(testPrefab, parentContainer);
            Children[1].Build(testPrefab, parentContainer);
        }
        else
        {
            GameObject room = GameObject.Instantiate(testPrefab);
            room.transform.position = new Vector3(RoomPosition.x, 0f, RoomPosition.y);
            room.transform.localScale = new Vector3(RoomSize.x, RoomSize.y, 1f);
            // The prefab needs a child at index 0 with a Renderer. Reading .material gives that
            // renderer its own material instance, so the color change does not affect other rooms.
            room.transform.GetChild(0).GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value);
            room.name = "Room";

            room.transform.parent = parentContainer.transform;
        }

    }

    //add all my section centers to a list;
    //call all of my childrens' all of section centers
    //and return the list of section centers
    public List<IntVector2> AllSectionCenters()
    {
        // Order is preorder: this node first, then child 0's subtree, then child 1's. A full tree
        // of depth n yields 2^(n+1) - 1 centers.
        List<IntVector2> tempList = new List<IntVector2>();
        tempList.Add(SectionCenter());
        if (Children != null)
        {
            foreach (IntVector2 point in Children[0].AllSectionCenters())
            {
                tempList.Add(point);
            }
            foreach (IntVector2 point in Children[1].AllSectionCenters())
            {
                tempList.Add(point);
            }
        }

        return tempList;
    }

    /// <summary>
    /// Returns every node, internal ones included, in preorder; a root split once gives three
    /// entries.
    /// </summary>
    public List<BSPLeaf> AllRooms()
    {
        List<BSPLeaf> tempLeafList = new List<BSPLeaf>();
        tempLeafList.Add(this);

        if (Children != null)
        {
            foreach (BSPLeaf l in Children[0].AllRooms())
            {
                tempLeafList.Add(l);
            }
            foreach (BSPLeaf l in Children[1].AllRooms())
            {
                tempLeafList.Add(l);
            }
        }

        return tempLeafList;
    }

    /// <summary>
    /// Uses the same preorder as AllRooms. Each center is RoomPosition plus half of RoomSize toward
    /// positive x and negative y, without the one-cell shift that SectionCenter adds. Internal
    /// nodes contribute room values that RandomizeSize never changes.
    /// </summary>
    public List<IntVector2> AllRoomCenters()
    {
        List<IntVector2> tempList = new List<IntVector2>();
        IntVector2 center = RoomPosition;
        center.x += RoomSize.x / 2;
        center.y -= RoomSize.y / 2;
        tempList.Add(center);

        if (Children != null)
        {
            foreach (BSPLeaf leaf in Children[0].AllRooms())
            {
                IntVector2 leafCenter = leaf.RoomPosition;
                leafCenter.x += leaf.RoomSize.x / 2;
                leafCenter.y -= leaf.RoomSize.y / 2;
                tempList.Add(leafCenter);
            }
            foreach (BSPLeaf leaf in Children[1].AllRooms())
            {
                IntVector2 leafCenter = leaf.RoomPosition;
                leafCenter.x += leaf.RoomSize.x / 2;
                leafCenter.y -= leaf.RoomSize.y / 2;
                tempList.Add(leafCenter);
            }
        }

        return tempList;
    }

    /// <summary>
    /// Places one prefab at every node's section center, internal nodes included, in preorder.
    /// </summary>
    public void BuildCenterCursor(GameObject testPrefab, GameObject parentContainer)
    {
        IntVector2 center = SectionCenter();
        Vector3 newPos = Vector3.zero;
        newPos.x = center.x;
        newPos.z = center.y;

        GameObject testMesh = GameObject.Instantiate(testPrefab, newPos, Quaternion.identity);
        testMesh.transform.parent = parentContainer.transform;

        if (Children != null)
        {
            Children[0].BuildCenterCursor(testPrefab, parentContainer);
            Children[1].BuildCenterCursor(testPrefab, parentContainer);
        }
    }
}
