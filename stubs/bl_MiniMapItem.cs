// Stand-in for the minimap asset's item: makes the item's minimap icon object on Start.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject cacheItem;

    void Start()
    {
        cacheItem = new GameObject(name + " icon");
    }
}
