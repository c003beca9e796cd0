/*
 * Registers itself as the static garage instance, then on Start sets up the map and starts the
 * garage music.
 */
using UnityEngine;
using DG.Tweening;

public class GarageController : MonoBehaviour
{
    public static GarageController Instance;
    private void Awake() {
        Instance = this;
	}

    private void Start()
    {
        MapController.Instance.Init();
        AudioController.PlayMusic("garage");
    }
    private void Update()
    {
        
    }

    
}
