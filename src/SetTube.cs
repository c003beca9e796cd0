/*
 * Groups the tubes of one puzzle level. Init numbers each tube by its array index, and Win returns
 * true only when every tube has state 0, deactivating the active tubes first.
 */
using UnityEngine;

public class SetTube : MonoBehaviour  {

	public TubeObject[] SetTubeObject; // массив объектов труб

    public TubeObject[] setTube
    {

        get
        {

            return SetTubeObject;

        }

    }

    public void Init()
    {

        for (int i = 0; i < SetTubeObject.Length; i++)
        {

            SetTubeObject[i].Init(i);

        }

    }

    public bool Win()
    {

        // An empty array skips the loop and counts as solved.
        for (int i = 0; i < SetTubeObject.Length; i++)
        {

            if(SetTubeObject[i].State != 0)
            {

                return false;

            }

        }

        Deactivate();

        return true;

    }

    private void Deactivate()
    {

        for (int i = 0; i < SetTubeObject.Length; i++)
        {

            if (SetTubeObject[i].IsActive)
            {

                SetTubeObject[i].IsActive = false;

            }

        }

    }

}
