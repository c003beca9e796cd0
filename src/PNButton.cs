/*
 * Button handlers: the news button opens the Push scene only when the push service reports it
 * shows news, and the action button passes the press on to the push service.
 */
using UnityEngine;

public class PNButton : MonoBehaviour {
    public void NewsBtn()
    {
        if (ObtavelPushService.Instance.PSShowNews(true))
        {
            SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.Push, SceneLoader.TransitionMethod.Default, -1f);
        }
    }
    public void ActionBtn()
    {
        ObtavelPushService.Instance.PSRunAction();
    }
}
