/*
 * Button handlers that each play a click sound through AudioController and then hand the action to
 * the GameManager assigned in the inspector. Scene changes run GM.SceneMove as a coroutine on this
 * component, and most first hide the rectangle ad when AdManager.IsAd is set.
 */
using UnityEngine;

public class BtnManager : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the inspector; every handler dereferences it.
    /// </summary>
    [SerializeField]
    GameManager GM;
    /// <summary>
    /// Whatever value is held when the back button is tapped goes to BackBtnOnMouseDown, null if
    /// never set.
    /// </summary>
    public string upscreen_name { get; set; }

    public void PreLeftMove()
    {
        AudioController.Play("btn_tap");
        GM.LeftMove();
    }

    public void PreRightMove()
    {
        AudioController.Play("btn_tap");
        GM.RightMove();
    }

    public void PreTapBtn()
    {
        AudioController.Play("btn_tap");
        GM.SerifuChange();
    }

    public void PreBackBtn()
    {
        AudioController.Play("btn_tap");
        GM.BackBtnOnMouseDown(upscreen_name);
    }

    public void PreMenuOpen()
    {
        AudioController.Play("btn_menu");
        GM.MenuOn();
    }

    public void PreMenuClose()
    {
        AudioController.Play("btn_close");
        GM.MenuOff();
    }

    public void PreHintOpen()
    {
        AudioController.Play("btn_menu");
        GM.HintOn();
    }

    public void PreHintClose()
    {
        AudioController.Play("btn_close");
        GM.HintOff();
    }

    /// <summary>
    /// Plays the sound before stopping music, and passes 3.0 to StopMusic rather than the 1.0 used
    /// by GoHome and GoSelect.
    /// </summary>
    public void GoStart()
    {
        AudioController.Play("btn_imp");
        AudioController.StopMusic(3.0f);
        // The coroutine runs on this BtnManager, so it stops if this object is disabled or
        // destroyed before SceneMove finishes.
        StartCoroutine(GM.SceneMove("opening"));
    }

    public void GoHome()
    {
        AudioController.StopMusic(1.0f);
        AudioController.Play("btn_imp");
        // The rectangle ad is hidden before leaving; GoStart, GoClear and GoEnding skip this.
        if (AdManager.IsAd)
            Singleton<AdManager>.Instance.RectangleHide(string.Empty);
        StartCoroutine(GM.SceneMove("title"));
    }

    public void GoSelect()
    {
        AudioController.StopMusic(1.0f);
        AudioController.Play("btn_imp");
        if (AdManager.IsAd)
            Singleton<AdManager>.Instance.RectangleHide(string.Empty);
        StartCoroutine(GM.SceneMove("StageSelect"));
    }

    public void GoClear()
    {
        AudioController.Play("btn_clear");
        // Started by name on GM, so this coroutine belongs to GameManager rather than to this
        // button object.
        GM.StartCoroutine("StageClear");
    }

    public void GoNext()
    {
        AudioController.Play("btn_imp");
        if (AdManager.IsAd)
            Singleton<AdManager>.Instance.RectangleHide(string.Empty);
        StartCoroutine(GM.SceneMove("next"));
    }

    public void GoRetry()
    {
        AudioController.Play("btn_imp");
        if (AdManager.IsAd)
            Singleton<AdManager>.Instance.RectangleHide(string.Empty);
        StartCoroutine(GM.SceneMove("retry"));
    }

    public void GoEnding()
    {
        AudioController.Play("btn_ui");
        StartCoroutine(GM.SceneMove("ending"));
    }
}
