/*
 * Slide-in quit confirmation; Escape from KeyListener toggles it while the component is enabled.
 * ShowMenu flips menuShown and runs a DOTween sequence that moves the panel and fades the backdrop
 * in parallel. Its completion callback, dt, clears isMoving and, after a hide, deactivates
 * BackObject. isMoving blocks re-entry, so a press mid-animation is ignored. OK quits the
 * application, and Cancel toggles the menu back to hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public partial class QuitMenu : MonoBehaviour
{
    Vector2 MenuShift = new Vector2(0, 1000);
    float TargetAlpha = 0.8f;
    float AnimationDuration = 0.25f;
    
    private bool isMoving;
    private bool menuShown;
	public GraphicRaycaster PanelRaycaster;
	public GameObject BackObject;
	public RectTransform QuitMenuPanel;
    public Image BackPanel;
   	private Sequence seq; 

    public void ProcessKey(KeyCode key)
    {
        if (key == KeyCode.Escape)
        {
            ShowMenu();
        }
    }
    #region Life cycle methods

	private void Start()
	{
        BackObject.SetActive(false);
		PanelRaycaster.enabled = false;
        // Start sets the hidden state: transparent backdrop, panel offset by MenuShift, raycaster
        // off.
        BackPanel.color = new Color(0,0,0, 0);
        QuitMenuPanel.localPosition = MenuShift;

        isMoving = 
		menuShown = false;
    }

    void OnEnable()
    {
        KeyListener.OnKeyPressed += ProcessKey;
    }
    void OnDisable()
    {
        KeyListener.OnKeyPressed -= ProcessKey;
    }

	#endregion Life cycle methods

	#region Buttons methods
	public void OkPressed()
	{
		Application.Quit();
    }
    public void CancelPressed()
    {
        ShowMenu();
    }
    #endregion Buttons methods

    /// <summary>
    /// Shows or hides the menu, unless it is still moving: the panel slides in from MenuShift while the
    /// backdrop fades to TargetAlpha, and back.
    /// </summary>
    public void ShowMenu()
    {
        if (isMoving)
        {
            return;
        }
        isMoving = true;
        menuShown = !menuShown;
        // BackObject is activated in both directions so the fade-out stays visible; dt deactivates
        // it only once hiding finishes.
        BackObject.SetActive(true);
        PanelRaycaster.enabled = menuShown;
        seq = DOTween.Sequence();
        seq.Append(QuitMenuPanel.DOLocalMove(menuShown ? Vector2.zero : MenuShift, AnimationDuration));
        seq.Join(BackPanel.DOFade(menuShown ? TargetAlpha : 0f, AnimationDuration));
        seq.OnComplete(dt);
    }

    #region delegated methods
    void dt()
    {
        isMoving = false;
        if (!menuShown)
        {
            BackObject.SetActive(false);
        }
    }
    #endregion delegated methods
}
