/*
 * On Start, enables the first wheel of the set, so it starts spinning.
 */
using UnityEngine;
using DG.Tweening;

public class SetGearWheel : MonoBehaviour {

    public GearWheel[] setGearWheel;

  	void Start()
	{

        setGearWheel[0].Enable();

	}

}
