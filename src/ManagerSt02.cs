/*
 * Runs a stage where a cloth is soaked from the juice or the drug and squeezed into the bucket,
 * and each squeeze fills one scale sprite in the soaked colour. UpScreenGimmic sends touches to
 * GimmicJuice, GimmicDrug, the Item1 pickup or the GimmicBucket coroutine. quest01.wet_tgl and
 * quest01.color carry the soaked state from the soaking methods to the bucket. BgAction turns the
 * two sparkle animations on and off by view until their item is taken, and the second squeeze
 * locks the controls and starts StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt02 : GameManager
{
#region Field
    [System.Serializable]
    public struct Question01
    {
        public Animation sparkle_anim;
        public tk2dSprite[] sparkle;

        public tk2dSprite up_cloth;
        public tk2dSprite up_wet;
        public tk2dSprite juice;
        public tk2dSprite up_juice;
        public tk2dSprite up_drug;
        public tk2dSprite up_bucket;
        public tk2dSprite squeeze;
        public tk2dSprite[] scale;
        /// <summary>
        /// Index of the next scale sprite to fill, which also counts the squeezes done;
        /// GimmicBucket clears the stage when it reaches 2.
        /// </summary>
        public int cnt;
        public bool wet_tgl { get; set; }
        public bool drug_get { get; set; }
        /// <summary>
        /// Tint name set by the last soak, either "pink" or "water", which GimmicBucket applies to
        /// the squeeze and the scale.
        /// </summary>
        public string color { get; set; }
    }
    public Question01 quest01;
    [System.Serializable]
    public struct Hint01
    {
        public Animation sparkle_anim;
        public tk2dSprite[] sparkle; 
        public bool item_get { get; set; }
    }
    public Hint01 hint01;

    /// <summary>
    /// Enumerators that GimmicBucket creates on each call so it can stop them at the end.
    /// </summary>
    IEnumerator _GoAlpha0;
    IEnumerator _GoAlpha255;
#endregion


#region Load
    protected override void StageStart()
    {
        StartCoroutine("_Start");
    }

    /// <summary>
    /// Waits 3.5 s and then stops itself, doing nothing else.
    /// </summary>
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
            case "Up_Juice":
                GimmicJuice();
                break;
            case "Up_Drug":
                GimmicDrug();
                break;
            // item_get keeps BgAction from starting this sparkle again.
            case "Item1":
                hint01.item_get = true;
                hint01.sparkle_anim.Stop("Sparkle");
                hint01.sparkle[0].renderer.enabled = false;
                hint01.sparkle[1].renderer.enabled = false;
                break;
            case "Up_Bucket":
                StartCoroutine("GimmicBucket");
                break;
        }
    }
#endregion

#region GimmicParam
    protected override void BackBtnAction()
    {
        base.BackBtnAction();        
    }

    protected override void BgAction(int num)
    {
        base.BgAction(num);

        // Until the drug is taken, its sparkle stops in view 2 and plays in view 3; other views
        // leave it as it is.
        if (num == 2 && !quest01.drug_get)
        {

            quest01.sparkle_anim.Stop("Sparkle");
        }
        if (num == 3 && !quest01.drug_get)
        {

            quest01.sparkle_anim.Play("Sparkle");
        }

        // The Item1 sparkle plays only in view 2, until the item is picked up.
        if (num != 2 && !hint01.item_get)
        {
            hint01.sparkle_anim.Stop("Sparkle");            
        }
        if (num == 2 && !hint01.item_get)
        {
            hint01.sparkle_anim.Play("Sparkle");  
        }
    }
#endregion

#region stage
    IEnumerator GimmicBucket()
    {
        // Both enumerators are built before the check, so the StopCoroutine calls at the end have
        // them even when no squeeze happens.
        _GoAlpha255 = GoAlpha255(quest01.squeeze, 0.5f);
        _GoAlpha0 = GoAlpha0(quest01.squeeze, 0.5f, 1f);

        // Squeezes only when the cloth is soaked and Item1 is held. The bucket collider and the
        // close and menu controls stay off during the fade.
        if (quest01.wet_tgl && IM.item_state.Contains("Item1"))
        {
            quest01.up_bucket.collider.enabled = false;
            tool.upscreen_close.SetActive(false);
            tool.menu.collider2D.enabled = false;
            ChangeColorSprt(quest01.squeeze, quest01.color, 0xffff);
            AudioController.Play("st02_water02");
            // Runs the fade up and then the fade down, in order, before the scale is filled.
            yield return StartCoroutine(_GoAlpha255);
            yield return StartCoroutine(_GoAlpha0);
            // The scale at the current count takes the soak colour. For example, juice first and
            // drug second fill scale[0] with "pink" and scale[1] with "water".
            ChangeColorSprt(quest01.scale[quest01.cnt], quest01.color, 0xffff);
            quest01.scale[quest01.cnt].renderer.enabled = true;
            tool.upscreen_close.SetActive(true);
            tool.menu.collider2D.enabled = true;
            // Sets the cloth back to dry so a new soak is allowed, then advances cnt.
            quest01.wet_tgl = false;
            quest01.up_cloth.renderer.enabled = true;
            ChangeColorSprt(quest01.up_wet, string.Empty, 0xffff);
            quest01.up_wet.renderer.enabled = false;
            quest01.cnt++;
        }

        // After the second squeeze, the controls stay locked and StageClear starts half a second
        // later; with cnt below 2 this is skipped.
        if (quest01.cnt == 2)
        {
            tool.upscreen_close.SetActive(false);
            tool.menu.collider2D.enabled = false;
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("StageClear");
        }

        // The bucket collider is turned back on every path, including a tap with a dry cloth.
        quest01.up_bucket.collider.enabled = true;
        StopCoroutine(_GoAlpha255);
        StopCoroutine(_GoAlpha0);
        StopCoroutine("GimmicBucket");
    }

    void GimmicJuice()
    {
        // Soaks only a dry cloth while Item1 is held, so a second soak must wait for a squeeze.
        if (!quest01.wet_tgl && IM.item_state.Contains("Item1"))
        {       
            AudioController.Play("st02_water01");
            UpScreenChange("st02_item_cloth","non");
            quest01.up_cloth.renderer.enabled = false;
            ChangeColorSprt(quest01.up_wet, "pink", 0xffff);
            quest01.up_wet.renderer.enabled = true;
            // Records "pink" for GimmicBucket to use.
            quest01.color = "pink";
            quest01.wet_tgl = true;

            // Hides the juice sprites and turns off the juice collider.
            quest01.up_juice.renderer.enabled = false;
            quest01.up_juice.collider.enabled = false;
            quest01.juice.renderer.enabled = false;
        }
    }

    void GimmicDrug()
    {
        if (!quest01.wet_tgl && IM.item_state.Contains("Item1"))
        {
            AudioController.Play("st02_water01");
            // drug_get also stops BgAction from playing the drug sparkle again.
            quest01.drug_get = true;
            quest01.sparkle_anim.Stop("Sparkle");
            quest01.sparkle[0].renderer.enabled = false;
            quest01.sparkle[1].renderer.enabled = false;
            
            UpScreenChange("st02_item_cloth", "non");
            quest01.up_cloth.renderer.enabled = false;
            // The same soak as GimmicJuice, but with the "water" tint.
            ChangeColorSprt(quest01.up_wet, "water", 0xffff);
            quest01.up_wet.renderer.enabled = true;
            quest01.color = "water";
            quest01.wet_tgl = true;

            quest01.up_drug.renderer.enabled = false;
            quest01.up_drug.collider.enabled = false;
        }
    }
#endregion
}
