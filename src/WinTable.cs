/*
 * OpenTable plays the Win sound and starts raising the table to y = 1 after the same delay; the
 * effect stopped in Start plays when the 2 s rise ends.
 */
using UnityEngine;
using DG.Tweening;

public class WinTable : MonoBehaviour
{
    public Transform table;
    public ParticleSystem fx;
    private void Start()
    {

        fx.Stop();

    }



    public void OpenTable(float delay)
    {
        TweenCallback callback = (TweenCallback)delegate () 
        {
            AudioController.PlaySound("Win");
        };

        DOVirtual.DelayedCall(delay, callback,true).SetLink(gameObject);

        table.DOMoveY(1, 2f).SetDelay(delay).OnComplete(() =>
       {

           fx.Play();

       }).SetLink(gameObject);;

    }




}
