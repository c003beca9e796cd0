/*
 * A gear slot. Start loops rotateObject around Z by direction full turns every speed seconds.
 * Activate shows staticObject once a gear is dropped in, and Enable swaps it for the rotating
 * object, first calling MachanismController.Win if this slot is marked end.
 */
using UnityEngine;
using DG.Tweening;

public class GearWheel : MonoBehaviour {

    public int type;
    public float speed;
    public float direction;
    public bool isRedy;
    public bool isRotate;


    public GameObject rotateObject;
    public GameObject staticObject;



    public bool first;
    public bool end;

    public GameObject gear;

    public void Activate()
    {

        staticObject.SetActive(true);

    }

    public bool IsReady
    {

        get
        {

            return isRedy;

        }

        set
        {

            isRedy = value;

        }

    } 

    public bool IsRotate
    {

        get
        {

            return isRotate;

        }

        set
        {

            isRotate = value;


        }

    }

    private void Start()
	{

		// Linked to this object, so the tween is killed when it is destroyed. The spin is only
		// visible after Enable activates rotateObject.
		rotateObject.transform.DORotate(new Vector3(0f, 0f, direction*360f), speed, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).SetLoops(-1).SetLink(gameObject);

	}

    public void Disable()
    {

		transform.DOKill (true);

    }

    public void Enable()
    {
        if (end)
        {

            MachanismController.Instance.Win();
        }

        rotateObject.SetActive(true);

        staticObject.SetActive(false);

    }
}
