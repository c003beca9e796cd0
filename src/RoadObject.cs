/*
 * Holds a road item's category and SpriteRenderer. Finding returns the category as its enum
 * number, e.g. hole gives 1 and accelerator 4.
 */
using UnityEngine;

public class RoadObject : MonoBehaviour
{

    public roadFacilities type;

    public bool horisontal = false;
    public bool isWaterobject = false;

    public enum roadFacilities
    {

        barriers = 0,
        hole,
        pitpuddle,
        bucket,
        accelerator

    }

    public Transform GetTransform
    {

        get
        {

            return gameObject.transform;

        }

    }

    public string SortLayer
    {

        set
        {

            componentSR.sortingLayerName = value;

        }

    }

    public int NumSort
    {

        set
        {

            // Horizontal objects keep their sorting order, while SortLayer still changes their
            // layer.
            if (!horisontal) componentSR.sortingOrder = value;

        }

    }

    public SpriteRenderer componentSR;

    public int Finding()
    {

        return (int)type;

    }

}
