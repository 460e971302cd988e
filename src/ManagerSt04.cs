/*
 * Runs a stage where Item1 is fitted as a screw on the tinman and must be turned exactly three
 * times. UpScreenGimmic places the screw, then counts turns and restarts quest01.timer on each
 * one. StageUpdate calls TimerProcessing while turns are pending, and after one idle second
 * GimmicScrew judges the count. Three turns play the B animation and set quest01.clear, while any
 * other count plays the A animation and resets to zero for another try. Touching St04_Clear starts
 * StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt04 : GameManager
{
#region Field
    [System.Serializable]
    public struct Question01
    {
        public tk2dSprite screw;
        public Animation screw_anim;
        public GameObject tinman01;
        public GameObject tinman02;
        public Animation tinman_anim;
        public int roll_cnt { get; set; }
        public float timer { get; set; }
        public bool screw_use { get; set; }
        public bool tin_up { get; set; }
        public bool pause { get; set; }
        public bool clear { get; set; }
    }
    public Question01 quest01;
    [System.Serializable]
    public struct Hint01
    {
        public Animation sparkle_anim;
        public GameObject sparkle;
        public bool item_get { get; set; }
    }
    public Hint01 hint01;

#endregion


#region Load
    protected override void StageStart()
    {
        StartCoroutine("_Start");
    }
   
    protected override void StageUpdate()
    {
        // Counts idle time only once the screw is in, at least one turn has been made and the
        // stage is not yet solved.
        if (quest01.screw_use && quest01.roll_cnt > 0 && !quest01.clear)
        {
            TimerProcessing();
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
        switch (Name)
        {
            case "Item1":
                hint01.sparkle_anim.Stop("Sparkle");
                hint01.sparkle.SetActive(false);
                hint01.item_get = true;
                break;
            case "St04_Tinman":
                UpScreenChange("St04_Tinman", "non");
                quest01.tin_up = true;
                break;
            // Placing the screw takes precedence: while Item1 is held the first branch runs, and a
            // turn happens only when it does not.
            case "St04_Screw":
                if (IM.item_state.Contains("Item1"))
                {
                    IM.UseItemViewDisable(1);
                    quest01.tinman01.SetActive(false);
                    quest01.tinman02.SetActive(true);
                    quest01.screw.renderer.enabled = true;
                    quest01.screw_use = true;
                }
                else if (quest01.screw_use && quest01.roll_cnt < 6)
                {
                    // Turns are capped at six, and each one restarts the one-second idle window.
                    quest01.screw_anim.Play("St04_Screw");
                    quest01.roll_cnt++;
                    quest01.timer = 0f;
                }
                break;
            case "St04_Clear":
                StartCoroutine("StageClear");
                break;
        }
    }
#endregion

#region GimmicParam
    protected override void BackBtnAction()
    {
        base.BackBtnAction();
        if(quest01.tin_up)
        {
            // Before the screw is in, leaving the tinman view returns to the bed view.
            if (!quest01.screw_use)
            {
                UpScreen("Bg03_Bed","Upscreen");
            }
            quest01.tin_up = false;
        }
    }
    protected override void BgAction(int num)
    {
        base.BgAction(num);
        // The Item1 sparkle plays only in view 3, until the item is picked up.
        if (num != 3 && !hint01.item_get)
        {
            hint01.sparkle_anim.Stop("Sparkle");
        }
        else if (num == 3 && !hint01.item_get)
        {
            hint01.sparkle_anim.Play("Sparkle");
        }
    }
#endregion

#region Stage
    /// <summary>
    /// Starts GimmicScrew after one second without a turn; pause freezes the count.
    /// </summary>
    void TimerProcessing()
    {
        if (quest01.pause)
        {
            return;
        }

        quest01.timer += Time.deltaTime;
        if (quest01.timer >= 1f)
        {
            StartCoroutine("GimmicScrew");
        }
    }

    /// <summary>
    /// Zeroes roll_cnt or sets clear before its first yield, so StageUpdate stops calling
    /// TimerProcessing and the judgement fires once per round. For example, three turns followed by
    /// a pause give the B animation and clear, while two or five turns give A and a reset count.
    /// The controls stay locked for the 3 s of gear sound.
    /// </summary>
    IEnumerator GimmicScrew()
    {
        AudioController.Play("st04_gear2");
        tool.upscreen_close.SetActive(false);
        tool.menu.collider2D.enabled = false;
        if (quest01.roll_cnt == 3)
        {
            quest01.tinman_anim.Play("St04_Tinman_B");
            quest01.clear = true;
            quest01.screw.collider.enabled = false;
        }
        else if (quest01.roll_cnt > 0)
        {
            quest01.tinman_anim.Play("St04_Tinman_A");
            quest01.roll_cnt = 0;
        }
        quest01.timer = 0f;
        yield return new WaitForSeconds(3f);
        AudioController.Stop("st04_gear2");
        tool.upscreen_close.SetActive(true);
        tool.menu.collider2D.enabled = true;
        StopCoroutine("GimmicScrew");
    }
#endregion
}
