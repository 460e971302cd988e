/*
 * Scrolls the main texture offset of this object's material every frame at the serialized speed,
 * and disables itself when there is no renderer.
 */
using UnityEngine;

/// <summary>
/// 世界観共通のマテリアルのオフセットを統括管理するクラス
/// </summary>
public class GlobalTextureOffset : MonoBehaviour
{
    [SerializeField]
    protected Vector2 speed;

    protected Vector2 init_speed;
    protected float offset_x;
    protected float offset_y;

    protected virtual void Start()
    {
        if (this.renderer == null)
        {
            //ゲームのパフォーマンスを削減する為、renderが無いオブジェクトには
            //処理を追加しない様にする。
            this.enabled = false;
        }
        init_speed = speed;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // Speed is in hundredths per second and negated. A speed.x of 50 moves the offset by -0.5
        // per second, so it reaches -1 after two seconds and resets to 0.
        offset_x += Time.deltaTime * speed.x / 100 * -1;
        offset_y += Time.deltaTime * speed.y / 100 * -1;
        offset_x = (offset_x >= 1 || offset_x <= -1) ? 0 : offset_x;
        offset_y = (offset_y >= 1 || offset_y <= -1) ? 0 : offset_y;

        Vector2 offset = (new Vector2(1, 0) * offset_x) + (new Vector2(0, 1) * offset_y);
        this.renderer.material.SetTextureOffset("_MainTex", offset);
    }
}
