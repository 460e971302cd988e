/*
 * Runs a stage where a heart is placed in the tinman, after which the monitor plays an ECG
 * sequence that clears the stage. In UpScreenGimmic, removing two screws with Item2 unlocks the
 * shelf and Item1, and touching the heart while holding Item1 runs GimmicHeart. GimmicHeart sets
 * quest01.heart_in, which changes how the bed, tinman and monitor respond. While the monitor view
 * is open, StageUpdate calls CrossFade each frame to repeat an ECG sound on a timer, and
 * BackBtnAction stops whatever the open views started. With the heart in, touching the monitor
 * starts GimmicEcg, which runs StageClear and a short closing scene.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt03 : GameManager
{
#region Field
[System.Serializable]
public struct Question01
{
    /// <summary>
    /// tin_up and moni_up record which close-up is open so BackBtnAction knows what to stop;
    /// heart_in is set when GimmicHeart finishes.
    /// </summary>
    public Animation line_anim;
    public bool tin_up;
    public bool moni_up;
    public tk2dSprite up_heart;
    public Animation heart_anim;
    public tk2dSprite[] up_tinman;
    public tk2dSprite[] mouse;
    public Animation mouse_anim;
    public bool heart_in;
    public tk2dSprite[] line;
    /// <summary>
    /// Seconds since "st03_ecg03" last played, advanced by CrossFade; pause freezes it.
    /// </summary>
    public float timer;
    public bool pause;
    public UISprite fade;
    public GameObject tinmanbig;
    public Animation tinman_anim;
}
public Question01 quest01;

[System.Serializable]
public struct Question02
{
    /// <summary>
    /// Number of screws removed; the shelf and Item1 open when it reaches 2.
    /// </summary>
    public int roll_cnt { get; set; }
    public tk2dSprite item1;
    public tk2dSprite screw01;
    public tk2dSprite screw02;
    public tk2dSprite shelf_top;
}
public Question02 quest02;

[System.Serializable]
public struct Hint01
{
    public Animation sparkle_anim;
    public tk2dSprite[] sparkle;
    public bool item_get { get; set; }
}
public Hint01 hint01;

[System.Serializable]
public struct Hint02
{
    public Animation sparkle2_anim;
    public GameObject sparkle2;
}
public Hint02 hint02;

/// <summary>
/// Fade enumerator that GimmicHeart keeps so it can stop it at the end.
/// </summary>
IEnumerator _GoAlpha255;

#endregion

#region Load
    protected override void StageStart()
    {
        StartCoroutine("_Start");
    }
   
    protected override void StageUpdate()
    {
        // CrossFade runs only while the monitor view is marked open.
        if (quest01.moni_up)
        {
            CrossFade();
        }
    }

    IEnumerator _Start()
    {
        yield return new WaitForSeconds(3.5f);
        StopCoroutine("_Start");
    }
#endregion

#region オブジェクトタッチ
    protected override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);

        switch(Name)
        {
            case "Item1":
                hint01.item_get = true;
                hint01.sparkle[0].renderer.enabled = false;
                hint01.sparkle[1].renderer.enabled = false;
                hint01.sparkle_anim.Stop("Sparkle");
                break;
            // The tinman close-up plays the heart animation only after the heart is in.
            case "St03_Tinman":
                UpScreenChange("St03_Tinman","non");
                if (quest01.heart_in)
                {
                    quest01.heart_anim.Play("St03_Heart");
                }
                quest01.tin_up = true;
                break;
            // Before the heart is in, touching the bed does nothing here.
            case "Bg03_Bed":
                if (quest01.heart_in)
                {
                    UpScreenChange("St03_Tinman","non");
                    quest01.heart_anim.Play("St03_Heart");
                    quest01.mouse_anim.Play("St03_Mouth");
                    quest01.tin_up = true;
                }
                break;
            // Every monitor touch starts the ECG line, the ECG sound and the CrossFade timer. Once
            // the heart is in, it also hides the second sparkle and starts GimmicEcg, which clears
            // the stage.
            case "Bg03_Monitor":
                quest01.line_anim.Play("St03_Ecg_Move");
                AudioController.Play("st03_ecg02");
                quest01.moni_up = true;
                if (quest01.heart_in)
                {
                    AudioController.GetAudioItem("st03_ecg01").Volume = 0.7f;
                    hint02.sparkle2_anim.Stop("Sparkle");
                    hint02.sparkle2.SetActive(false);
                    StartCoroutine("GimmicEcg");
                }
                break;
            // Needs Item1; GimmicHeart turns off the heart collider at its start.
            case "Up_Heart":
                if (IM.item_state.Contains("Item1"))
                {
                    IM.UseItemViewDisable(1);
                    StartCoroutine("GimmicHeart");
                }
                break;
            // Each screw needs Item2, and after counting it hides itself and turns off its
            // collider. Whichever screw brings the count to 2 opens the shelf top and Item1.
            case "St03_Screw01":
                if (IM.item_state.Contains("Item2"))
                {
                    AudioController.Play("st03_screw");
                    quest02.roll_cnt++;
                    if (quest02.roll_cnt == 2)
                    {
                        IM.UseItemViewDisable(2);
                        quest02.shelf_top.collider.enabled = true;
                        quest02.item1.collider.enabled = true;
                    }
                    quest02.screw01.renderer.enabled = false;
                    quest02.screw01.collider.enabled = false;
                }
                break;
            case "St03_Screw02":
                if (IM.item_state.Contains("Item2"))
                {
                    AudioController.Play("st03_screw");
                    quest02.roll_cnt++;
                    if (quest02.roll_cnt == 2)
                    {
                        IM.UseItemViewDisable(2);
                        quest02.shelf_top.collider.enabled = true;
                        quest02.item1.collider.enabled = true;
                    }
                    quest02.screw02.renderer.enabled = false;
                    quest02.screw02.collider.enabled = false;
                }
                break;
        }
    }
#endregion

#region GimmicParam
    protected override void BackBtnAction()
    {
        base.BackBtnAction();

        // Leaving the tinman view returns to the bed view through UpScreen before the heart is in;
        // after that, it stops the heart and mouth animations.
        if (quest01.tin_up)
        {
            if (!quest01.heart_in)
            {
                UpScreen("Bg03_Bed", "Upscreen");
            }
            else
            {
                quest01.heart_anim.Stop("St03_Heart");
                quest01.mouse_anim.Stop("St03_Mouth");
            }
            quest01.tin_up = false;
        }

        // Resetting the timer makes the next monitor visit wait a full interval before
        // "st03_ecg03" plays.
        if (quest01.moni_up)
        {
            quest01.line_anim.Stop("St03_Ecg_Move");
            AudioController.Stop("st03_ecg02");
            AudioController.Stop("st03_ecg03");
            quest01.timer = 0f;
            hint01.sparkle[0].renderer.enabled = false;
            hint01.sparkle[1].renderer.enabled = false;
            quest01.moni_up = false;
        }
        // Runs on every back press once the heart is in, stopping the heart sound and animation.
        if (quest01.heart_in)
        {
            AudioController.Stop("st03_heart");
            quest01.heart_anim.Stop("St03_Heart");
        }
    }

    protected override void BgAction(int num)
    {
        base.BgAction(num);

        // The Item1 sparkle plays only in view 2, until the item is picked up.
        if (num != 2 && !hint01.item_get)
        {
            hint01.sparkle_anim.Stop("Sparkle");
        }
        else if (num == 2 && !hint01.item_get)
        {
            hint01.sparkle_anim.Play("Sparkle");
        }
    }
#endregion

#region Stage
    IEnumerator GimmicHeart()
    {
        // Fades in up_tinman[1] over one second after a 2.5 s heart animation; the close and menu
        // controls stay off until it ends.
        _GoAlpha255 = GoAlpha255(quest01.up_tinman[1], 1f);

        tool.upscreen_close.SetActive(false);
        tool.menu.collider2D.enabled = false;
        // Turning off the heart collider keeps further touches from starting this again.
        quest01.up_heart.collider.enabled = false;
        quest01.up_heart.renderer.enabled = true;
        quest01.heart_anim.Play("St03_Heart");
        yield return new WaitForSeconds(2.5f);
        yield return StartCoroutine(_GoAlpha255);
        quest01.up_tinman[0].renderer.enabled = false;
        quest01.mouse[0].renderer.enabled = true;
        quest01.mouse[1].renderer.enabled = true;
        quest01.mouse_anim.Play("St03_Mouth");
        tool.upscreen_close.SetActive(true);
        tool.menu.collider2D.enabled = true;
        // heart_in unlocks the bed and monitor branches. Because tin_up is cleared here, the next
        // back press skips the tin_up branch, and only the heart_in branch stops the heart
        // animation.
        quest01.heart_in = true;
        quest01.tin_up = false;
        // Swaps the monitor line sprite and starts the second sparkle.
        quest01.line[0].renderer.enabled = false;
        quest01.line[1].renderer.enabled = true;
        hint02.sparkle2.SetActive(true);
        hint02.sparkle2_anim.Play("Sparkle"); 

        StopCoroutine(_GoAlpha255);
        StopCoroutine("GimmicHeart");
    }

    /// <summary>
    /// Keeps the controls locked through 4 s of ECG, then stops the sounds and the line, clears
    /// moni_up so CrossFade stops, and starts StageClear. A second later it hides the fade sprite
    /// to show the big tinman for one second, then restores the sprite. It stops any running
    /// StageFadeIn before starting it again, so only one copy runs.
    /// </summary>
    IEnumerator GimmicEcg()
    {
        tool.upscreen_close.SetActive(false);
        tool.menu.collider2D.enabled = false;
        yield return new WaitForSeconds(4f);
        AudioController.Stop("st03_ecg02");
        AudioController.Stop("st03_ecg03");
        quest01.moni_up = false;
        quest01.line_anim.Stop("St03_Ecg_Move");
        StartCoroutine("StageClear");
        yield return new WaitForSeconds(1f);
        quest01.fade.enabled = false;
        quest01.tinmanbig.SetActive(true);
        quest01.tinman_anim.Play("St03_BigHeart");
        AudioController.Play("st03_shout");
        yield return new WaitForSeconds(1f);
        quest01.tinmanbig.SetActive(false);
        quest01.fade.enabled = true;
        StopCoroutine("StageFadeIn");
        StartCoroutine("StageFadeIn");
    }

    /// <summary>
    /// Adds each frame's time and plays "st03_ecg03" whenever the timer reaches 8.919 s, then sets
    /// it back to 0; at 60 frames per second, that is the 536th frame. The overshoot is dropped, so
    /// each cycle runs slightly longer than the threshold.
    /// </summary>
    void CrossFade()
    {
        if (quest01.pause)
        {
            return;
        }

        quest01.timer += Time.deltaTime;  
        if(quest01.timer >= 8.919f )
        {
            AudioController.Play("st03_ecg03");
            quest01.timer = 0f;
        }
    }
#endregion
}
