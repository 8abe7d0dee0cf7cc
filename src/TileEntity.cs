/*
 * Pairs a tilemap with a list of enemy stats and has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileEntity : MonoBehaviour
{
    public Tilemap tilemap;
    public List<EntityStats> Enemies;
}
