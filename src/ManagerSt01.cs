/*
 * Drives a stage on top of GameManager with a timed intro, a step-by-step arrow tutorial, a
 * monitor that cycles colours, and a five-press light code. StageStart wires up the light input
 * sprites and launches the _Start intro coroutine, which ends by showing the first tutorial arrow.
 * Touches and movement overrides feed GimmicTuterial, where the tute.once counter makes the arrows
 * advance in a fixed order. The monitor colour loop keeps restarting itself until BackBtnAction
 * stops it by name and resets the monitor state. Five light presses are checked against a fixed
 * sequence, and a "clear" result starts StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt01 : GameManager
{

#region Field
    /// <summary>
    /// Tutorial arrow state: once is the step GimmicTuterial has reached (0 to 3), and first
    /// records whether the hint has already been shown.
    /// </summary>
    [System.Serializable]
    public struct Tutorial
    {
        public tk2dSprite[] arrow;
        public Animation[] arrow_anim;
        public int once { get; set; }
        public tk2dSprite hint;
        public bool first { get; set; }
    }
    public Tutorial tute;

    [System.Serializable]
    public struct Question01
    {
        /// <summary>
        /// moni_tgl is set while the colour loop runs, and moni_cnt is its next step, from 0 to 5.
        /// </summary>
        public tk2dSprite moni_sprt;
        public bool moni_tgl { get; set; }
        public int moni_cnt { get; set; }
    }
    public Question01 quest01;

    /// <summary>
    /// Holds the GoAlpha0 enumerator that GimmicHint runs on the hint sprite.
    /// </summary>
    IEnumerator go_alpha0;

#endregion


#region Load
    protected override void StageStart()
    {
        // Restarts the tutorial at step 0, so GimmicTuterial first accepts step 1 or step 2.
        tute.once = 0;
        // Five presses make one answer, and UpScreenGimmic checks the code when input.cnt reaches
        // this.
        input.max = 5;
        // Fills input.sprt[1] to [6] from Light_Input_01 to Light_Input_06, so each slot index
        // matches the digit parsed from a touched name; slot 0 is not set here.
        for (int i = 1; i <= 6; i++) input.sprt[i] = GameObject.Find("Light_Input_0" + i).GetComponent<tk2dSprite>();
        BtnInit();
        // Hides the top tool bar until the intro ends, when _Start turns it back on.
        tool.top.SetActive(false);
        StartCoroutine("_Start");
    }

    IEnumerator _Start()
    {
        yield return new WaitForSeconds(1f);
        // Toggles the fade sprite off and on with short waits, which gives two flickers over about
        // 3.4 s before the fade-in starts.
        fade.sprt.fade_sprt.enabled = false;
        yield return new WaitForSeconds(0.1f);
        fade.sprt.fade_sprt.enabled = true;
        yield return new WaitForSeconds(1.5f);

        fade.sprt.fade_sprt.enabled = false;
        yield return new WaitForSeconds(0.1f);
        fade.sprt.fade_sprt.enabled = true;
        yield return new WaitForSeconds(0.1f);
        fade.sprt.fade_sprt.enabled = false;
        yield return new WaitForSeconds(0.1f);
        fade.sprt.fade_sprt.enabled = true;
        yield return new WaitForSeconds(0.5f);
        // Starts the fade-in and the looping field music; the banners, the top tool bar and the
        // first arrow follow 3.5 s later.
        StartCoroutine("StageFadeIn");
        AudioController.PlayMusic("yume_field_loop");
        yield return new WaitForSeconds(3.5f);
        AdManager.Instance.BannerShow("上段バナー");
        AdManager.Instance.BannerShow("下段バナー");
        tool.top.SetActive(true);
        GimmicTuterial(0);
        StopCoroutine("_Start");
    }
#endregion


#region オブジェクトタッチ
    protected override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        switch (Name)
        {
            // Advances the tutorial to step 3, which only takes effect once step 2 has been
            // reached, and starts the colour loop; moni_tgl tells BackBtnAction to stop it.
            case "Bg03_Monitor":
                GimmicTuterial(3);
                quest01.moni_tgl = true;
                StartCoroutine("GimmicMonitor");
                break;
            case "Bg03_Light":
                GimmicTuterial(4);
                break;           
        }

        // A name like "Light_Input_03" yields the digit 3; if parsing fails, num stays 0.
        if (Name.Contains("Light_Input_0"))
        {
            AudioController.Play("btn_input");
            int num;
            int.TryParse(Name.Replace("Light_Input_0", string.Empty), out num);
            BtnInput(num);

            // When the fifth press lands, BtnCheck compares the sequence with "63521", and only a
            // "clear" result starts StageClear.
            input.cnt++;
            if (input.cnt == input.max)
            {
                string ans = BtnCheck("63521");
                if (ans == "clear")
                {
                    StartCoroutine(StageClear());
                }
            }
        }
    }
#endregion

#region GimmicParam
    protected override void BackBtnAction()
    {
        base.BackBtnAction();

        // Stops the noise and the self-restarting colour loop by name, clears the tint and resets
        // moni_cnt, so the next visit starts again at blue.
        if (quest01.moni_tgl)
        {
            AudioController.Stop("st01_noise");
            StopCoroutine("GimmicMonitor");
            ChangeColorSprt(quest01.moni_sprt, string.Empty, 0xffff);
            quest01.moni_cnt = 0;
            quest01.moni_tgl = false;
        }
    }
#endregion

#region GimmicMove
    //ドアの上下のギミック
    protected override void Bg01_Door01()
    {
        // Moves the tutorial to the right arrow, but only while tute.once is still 0.
        base.Bg01_Door01();
        GimmicTuterial(1);
    }
    public override void RightMove()
    {
        base.RightMove();

        // The first right move plays the hint instead of advancing, and later moves try step 3 and
        // then step 2.
        if (!tute.first)
        {
            tute.first = true;
            StartCoroutine("GimmicHint");
        }
        else
        {
            // Step 3 is tried before step 2 so that only one step advances per move. With once at
            // 0, step 3 is refused and step 2 sets once to 1; with once at 1, step 3 sets once to
            // 2 and step 2 is then refused. In the other order, once would go from 0 straight to
            // 2.
            GimmicTuterial(3);
            GimmicTuterial(2);
        }
    }
#endregion

#region stage
    /// <summary>
    /// Shows one arrow at a time, hiding and stopping the one before it. tute.once gates which
    /// steps apply as it rises 0, 1, 2, 3, and step 4 hides the last arrow; after that, every step
    /// except 0 is refused.
    /// </summary>
    void GimmicTuterial(int num)
    {
        //左矢印
        if (num == 0)
        {
            tute.arrow[0].renderer.enabled = true;
            tute.arrow_anim[0].Play("St01_Arrow");
        }
        //右矢印
        else if (num == 1 && tute.once == 0)
        {
            tute.arrow[0].renderer.enabled = false;
            tute.arrow[1].renderer.enabled = true;
            tute.arrow_anim[1].Play("St01_Arrow");
            tute.arrow_anim[0].Stop("St01_Arrow");
        }
        //左矢印
        else if (num == 2 && tute.once < 2)
        {
            tute.arrow[1].renderer.enabled = false;
            tute.arrow[2].renderer.enabled = true;
            tute.arrow_anim[2].Play("St01_Arrow");
            tute.arrow_anim[1].Stop("St01_Arrow");
            tute.once = 1;
        }
        //奥矢印
        else if (num == 3 && tute.once > 0 && tute.once < 3)
        {
            // Also runs with once already at 2, which only shows arrow 3 again.
            tute.arrow[2].renderer.enabled = false;
            tute.arrow[3].renderer.enabled = true;
            tute.arrow_anim[3].Play("St01_Arrow");
            tute.arrow_anim[2].Stop("St01_Arrow");
            tute.once = 2;
        }
        else if (num == 4 && tute.once == 2)
        {
            tute.arrow[3].renderer.enabled = false;
            tute.arrow_anim[3].Stop("St01_Arrow");
            tute.once = 3;
        }
    }

    /// <summary>
    /// Hides both tool bars and turns on the fade collider while GoAlpha0 runs on the hint sprite
    /// to completion. Half a second later it restores them and advances the tutorial the same way
    /// RightMove does.
    /// </summary>
    IEnumerator GimmicHint()
    {
        tool.top.SetActive(false);
        tool.bottom.SetActive(false);
        fade.tk2d_collider.collider.enabled = true;
        go_alpha0 = GoAlpha0(tute.hint, 0.8f, 1f);
        yield return StartCoroutine(go_alpha0);
        yield return new WaitForSeconds(0.5f);
        tool.top.SetActive(true);
        tool.bottom.SetActive(true);         
        fade.tk2d_collider.collider.enabled = false;
        GimmicTuterial(3);
        GimmicTuterial(2);
        StopCoroutine("GimmicHint");
    }

    /// <summary>
    /// Each pass waits one second and applies the next colour: blue, yellow, green, red, purple. It
    /// then clears the tint and waits 1.5 s before resetting to 0, so the blank lasts 2.5 s. Each
    /// pass starts a fresh copy of itself, which is why BackBtnAction stops it by name.
    /// </summary>
    IEnumerator GimmicMonitor()
    {
        // The check keeps the noise from being started again on every pass.
        if (!AudioController.IsPlaying("st01_noise"))
        {
            AudioController.Play("st01_noise");
        }

        yield return new WaitForSeconds(1f);

        switch (quest01.moni_cnt)
        {
            case 0:
                ChangeColorSprt(quest01.moni_sprt, "blue", 0xffff);
                quest01.moni_cnt += 1;
                break;
            case 1:
                ChangeColorSprt(quest01.moni_sprt, "yellow", 0xffff);
                quest01.moni_cnt += 1;
                break;
            case 2:
                ChangeColorSprt(quest01.moni_sprt, "green", 0xffff);
                quest01.moni_cnt += 1;
                break;
            case 3:
                ChangeColorSprt(quest01.moni_sprt, "red", 0xffff);
                quest01.moni_cnt += 1;
                break;
            case 4:
                ChangeColorSprt(quest01.moni_sprt, "purple", 0xffff);
                quest01.moni_cnt += 1;
                break;
            case 5:
                ChangeColorSprt(quest01.moni_sprt, string.Empty, 0xffff);
                yield return new WaitForSeconds(1.5f);
                quest01.moni_cnt = 0;
                break;
        }
        StartCoroutine("GimmicMonitor");
    }
#endregion
}
