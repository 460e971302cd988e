/*
 * Shows a speaking character with its name plate and dialogue frame using NGUI sprites. CharaOn
 * activates the character and frame objects, then picks the name plate side, then which portrait
 * is enabled, then the face sprite. CharaFaceChange runs last so its fallback can hide name plates
 * that CharaPosition just enabled.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
	[SerializeField]
	Character chara;
	
    /// <summary>
    /// Serializable so the four sprites can be wired in the inspector; kyuu faces are drawn through
    /// aya_sprt and the right name plate.
    /// </summary>
    [System.Serializable]
    struct Character
    {
        public UISprite kii_sprt;
        public UISprite aya_sprt;
        public UISprite CharaNameLeft_sprt;
        public UISprite CharaNameRight_sprt;
    }

    [SerializeField]
    GameManager GM;

    [SerializeField]
    GameObject CharacterObj;

    [SerializeField]
    GameObject SerifuFrameObj;

    /// <summary>
    /// Character serves both as portrait key and face sprite name, e.g. "aya_normal" enables
    /// aya_sprt, sets it to aya_normal and labels the right plate tool_name_aya.
    /// </summary>
    public void CharaOn(string Character, string Position)
    {
        CharacterObj.SetActive(true);
        SerifuFrameObj.SetActive(true);

        CharaPosition(Position);
        CharaSelect(Character);
        CharaFaceChange(Character);
    }

    /// <summary>
    /// Deactivating the parent objects hides everything without resetting sprite state.
    /// </summary>
    public void CharaOff()
    {
        CharacterObj.SetActive(false);
        SerifuFrameObj.SetActive(false);
    }

    /// <summary>
    /// Both portraits are disabled first so at most one stays on; matching is by substring in the
    /// order kii, aya, kyuu, so "kyuu_normal" enables aya_sprt, and an unmatched name leaves both
    /// off.
    /// </summary>
    public void CharaSelect(string CharaName)
    {
        chara.kii_sprt.enabled = false;
        chara.aya_sprt.enabled = false;

        if (CharaName.Contains("kii"))
        {
            chara.kii_sprt.enabled = true;
        }
        else if (CharaName.Contains("aya"))
        {
            chara.aya_sprt.enabled = true;
        }
		else if (CharaName.Contains("kyuu"))
		{
			chara.aya_sprt.enabled = true;
		}
        else
        {
            Debug.Log("Error Dont Select Charactor");
        }
    }

    /// <summary>
    /// Both plates start hidden; "Center" or any unlisted string leaves them hidden.
    /// </summary>
    public void CharaPosition(string pos)
    {
        chara.CharaNameLeft_sprt.enabled = false;
        chara.CharaNameRight_sprt.enabled = false;

        switch (pos)
        {
            case "Left":
                chara.CharaNameLeft_sprt.enabled = true;
                break;
            case "Right":
                chara.CharaNameRight_sprt.enabled = true;
                break;
            case "Center":
                break;
        }
    }

    public void CharaFaceChange(string FaceName)
    {
        // Face names become NGUI sprite names directly, so each case label needs a sprite of that
        // name in the atlas to display.
        switch (FaceName)
        {
             #region kii
            case "kii_normal":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_happy":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_surprise":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_confuse":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_angry":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_cry":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_decision":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_despair":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_shout":
                chara.kii_sprt.spriteName = FaceName;
                break;

            case "kii_evil":
                chara.kii_sprt.spriteName = FaceName;
                break;
            #endregion

            #region aya
            // aya and kyuu faces also relabel the right plate, since both draw through aya_sprt;
            // kii faces leave the plate sprite unchanged.
            case "aya_normal":
                chara.aya_sprt.spriteName = FaceName;
                chara.CharaNameRight_sprt.spriteName = "tool_name_aya";
                break;
			#endregion
			#region kyuu
			case "kyuu_normal":
                chara.aya_sprt.spriteName = FaceName;
                chara.CharaNameRight_sprt.spriteName = "tool_name_kyuu";
                break;
		#endregion

            // Unknown faces keep the current sprites but hide both plates, overriding
            // CharaPosition.
            default:
                Debug.Log("NoSprite:" + FaceName);
                chara.CharaNameLeft_sprt.enabled = false;
                chara.CharaNameRight_sprt.enabled = false;
                break;

        }
    }
}
