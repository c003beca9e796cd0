/*
 * Groups the wires of one mechanism level. Init numbers each wire by index, and Win returns true
 * only when every wire has state 0, then deactivates them and swaps each falseElectroWine object
 * for its trueElectroWine partner.
 */
using UnityEngine;

public class SetWire : MonoBehaviour
{

    public Wire[] SetWireObject; // массив объектов труб

    public GameObject[] falseElectroWine;
    public GameObject[] trueElectroWine;

    public Wire[] setWire
    {

        get
        {

            return SetWireObject;

        }

    }

    public void Init()
    {

        for (int i = 0; i < SetWireObject.Length; i++)
        {

            SetWireObject[i].Init(i);

        }

    }

    public bool Win()
    {

        for (int i = 0; i < SetWireObject.Length; i++)
        {

            if (SetWireObject[i].State != 0)
            {
                return false;

            }

        }

        Deactivate();


        // Indexed through the false array, so trueElectroWine needs at least as many entries.
        for (int i = 0; i<falseElectroWine.Length;i++)
        {

            falseElectroWine[i].SetActive(false);

            trueElectroWine[i].SetActive(true);

        }

        return true;

    }

    private void Deactivate()
    {

        for (int i = 0; i < SetWireObject.Length; i++)
        {

            if (SetWireObject[i].IsActive)
            {

                SetWireObject[i].IsActive = false;

            }

        }

    }

}
