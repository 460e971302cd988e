/*
 * Runs a stage with a monitor, screws and a four-dial code. Removing four screws with Item1
 * reveals a hint animation, which monitor touches replay afterwards. The first monitor touch also
 * starts an ECG sound, which CrossFade repeats from StageUpdate until BackBtnAction stops it. Each
 * Input_0N touch steps one dial through four states, and ToggleCheck locks the dials and clears
 * the stage half a second after they read 1, 0, 2, 3.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt05 : GameManager
{
#region Field
    [System.Serializable]
    public struct Question01
    {
        /// <summary>
        /// tgl marks the monitor sound as running, and timer and pause drive CrossFade.
        /// </summary>
        public bool pause;
        public float timer;
        public bool tgl;
    }
    public Question01 quest01;

    [System.Serializable]
    public struct Hint01
    {
        public tk2dSprite[] screw;
        public tk2dSprite board;
        public tk2dSprite dummy;
        public Animation hint_anim;
        /// <summary>
        /// screw_cnt counts removed screws; hint_show is set at the fourth, and hint_tgl marks the
        /// hint animation as playing so BackBtnAction stops it.
        /// </summary>
        public int screw_cnt { get; set; }
        public bool hint_show { get; set; }
        public bool hint_tgl { get; set; }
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
        if (quest01.tgl)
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
        switch (Name)
        {
            case "Bg03_Monitor":
                // The ECG sound starts only while tgl is clear, so repeat touches do not restart
                // it.
                if (!quest01.tgl)
                {
                    AudioController.Play("st03_ecg02");
                    quest01.tgl = true;
                }
                if (hint01.hint_show)
                {
                    hint01.hint_anim.Play("St05_Hint");
                    hint01.hint_tgl = true;
                }
                break;
        }
        // Needs Item1. A name like "St05_Screw03" gives 3, which deactivates screw[2].
        if (IM.item_state.Contains("Item1") && Name.Contains("St05_Screw0"))
        {
            int num;
            int.TryParse(Name.Replace("St05_Screw0", string.Empty), out num);
            hint01.screw[num - 1].SetActive(false);
            AudioController.Play("st03_screw");
            GimmicScrew();
        }

        // A name like "Input_02" selects dial index 1.
        if (Name.Contains("Input_0"))
        {
            AudioController.Play("btn_input");
            int num;
            int.TryParse(Name.Replace("Input_0", string.Empty), out num);
            BtnToggle(num-1);           
        }
    }
#endregion

#region GimmicParam
    protected override void BackBtnAction()
    {
        base.BackBtnAction();

        if (hint01.hint_tgl == true )
        {
            hint01.hint_anim.Stop("St05_Hint");
            hint01.hint_tgl = false;
        }

        // The timer is not reset here, so a later monitor visit continues the previous count.
        if (quest01.tgl)
        {
            AudioController.Stop("st03_ecg02");
            AudioController.Stop("st03_ecg03");
            quest01.tgl = false;
        }
    }

#endregion

#region Stage
    void GimmicScrew()
    {
        hint01.screw_cnt++;

        // Only the fourth removal exactly reveals the hint.
        if (hint01.screw_cnt == 4)
        {
            hint01.board.renderer.enabled = false;
            hint01.dummy.renderer.enabled = false;
            hint01.hint_anim.Play("St05_Hint");
            hint01.hint_show = true;
        }
    }

    /// <summary>
    /// Steps the dial through 0, 1, 2, 3 and back to 0, showing sprites "st05_input01" to
    /// "st05_input04", then checks the code.
    /// </summary>
    public void BtnToggle(int num)
    {
        if (input.number[num] == 3)
        {
            input.number[num] = 0;
        }
        else
        {
            input.number[num]++;
        }        
        input.sprt[num].SetSprite("st05_input0" + (input.number[num] + 1));
        ToggleCheck();
    }

    /// <summary>
    /// Solved when the dials read 1, 0, 2, 3, which are sprites 02, 01, 03 and 04. All dial
    /// colliders are turned off so the dials cannot change during the half second before
    /// InvokeClear.
    /// </summary>
    void ToggleCheck()
    {
        if (input.number[0] == 1 && input.number[1] == 0 && input.number[2] == 2 && input.number[3] == 3)
        {
          for(int i=0;i<input.sprt.Length;i++)
          {
              input.sprt[i].collider.enabled = false;
          }
          Invoke("InvokeClear",0.5f);
        }
    }

    /// <summary>
    /// Wraps StageClear so Invoke can start it by name after a delay.
    /// </summary>
    void InvokeClear()
    {
        StartCoroutine("StageClear");
    }

    /// <summary>
    /// Plays "st03_ecg03" whenever the timer reaches 8.919 s and sets the timer back to 0, the same
    /// way as the stage with the heart.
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
