using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One scrolling piece of road or water. What is put on it scrolls with it until Release.
/// </summary>
public class RoadSegment : MonoBehaviour
{
    public Sprite[] skins;

    private readonly List<GameObject> obstacles = new List<GameObject>();

    public Transform getTransform
    {
        get { return transform; }
    }

    /// <summary>
    /// Gives the segment the look of the chosen skin.
    /// </summary>
    public void Init(int skin)
    {
        GetComponent<SpriteRenderer>().sprite = skins[skin];
    }

    /// <summary>
    /// Puts obj at position on the segment, sorted by its lane.
    /// </summary>
    public void AddObstacles(GameObject obj, Vector3 position, int line)
    {
        obj.transform.parent = transform;
        obj.transform.localPosition = position;
        obj.GetComponent<RoadObject>().NumSort = line;
        obstacles.Add(obj);
    }

    public void Release()
    {
        for (int i = 0; i < obstacles.Count; i++)
        {
            Destroy(obstacles[i]);
        }
        obstacles.Clear();
    }
}
