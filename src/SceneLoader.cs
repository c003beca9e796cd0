using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene named like the value of Scenes.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    public enum Scenes
    {
        MainMenu,
        Garage,
        RoadLocation,
        AccidentLocation,
        MechanismsLocation,
        Pipelines,
        Push
    }

    public enum TransitionMethod
    {
        Default
    }

    public static SceneLoader Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A positive delay waits that many seconds first; otherwise the scene loads at the end of the frame.
    /// </summary>
    public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, float delay = -1f)
    {
        if (delay > 0)
        {
            DOVirtual.DelayedCall(delay, () => SceneManager.LoadScene(scene.ToString()));
        }
        else
        {
            SceneManager.LoadScene(scene.ToString());
        }
    }
}
