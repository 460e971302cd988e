/*
 * Keeps up to 32 on/off flags for an enum type T in one uint, using each value's ToInt32 as its
 * bit index. ErrorCheck rejects indices outside 0 to 31. The value passed to the constructor only
 * supplies the enum type and, for GetFlags, the array length.
 */
using System;
using UnityEngine;

public class Flag<T> where T : System.IConvertible
{
    /// <summary>
    /// Bit n holds the flag with index n; for example, turning on index 3 ORs in 1 &lt;&lt; 3,
    /// which is 8.
    /// </summary>
    private uint flag;
    private uint BASE_FLAG = 1;
    private T flag_max;
    public Flag(T arg_flag_max)
    {
        flag_max = arg_flag_max;
    }
    /// <summary>
    /// Returns true for an invalid index, so callers change bits only when it is false.
    /// </summary>
    bool ErrorCheck(T num)
    {
        int flag_init_max = 32;
        if (num.ToInt32(null) >= flag_init_max || num.ToInt32(null) < 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// オンフラグ関数
    /// </summary>
    /// <param name="num">フラグのナンバー変更したいフラグをenum名.を省略して入れてください</param>
    public void OnFlag(T num)
    {
        //flag_init_maxの値以上か、0未満はエラーで否になる
        if (!this.ErrorCheck(num))
           flag = flag | BASE_FLAG << (num.ToInt32(null) & 31);
        else
        Debug.LogWarning("Not able to turn ON the " + num);
    }

    /// <summary>
    /// オフフラグ関数
    /// </summary>
    /// <param name="num">フラグのナンバー変更したいフラグをenum名.を省略して入れてください</param>
    public void OffFlag(T num)
    {
        //flag_init_maxの値以上か、0未満はエラーで否になる
        if (!ErrorCheck(num))
           flag = flag & ~(BASE_FLAG << (num.ToInt32(null) & 31));
        else
        Debug.LogWarning("Not able to turn OFF the " + num);
    }

    /// <summary>
    /// SetFlag設定フラグ
    /// </summary>
    /// <param name="num">目的のフラグ</param>
    /// <param name="arg_flag">trueならオンにする、falseならオフにする</param>
    public void SetFlag(T num, bool arg_flag)
    {
        // Unlike OnFlag and OffFlag, an invalid index is skipped here without a warning.
        if (arg_flag)
        {
            if (!ErrorCheck(num))
                flag = flag | BASE_FLAG << (num.ToInt32(null) & 31);
        }
        else
        {
            if (!ErrorCheck(num))
                flag = flag & ~(BASE_FLAG << (num.ToInt32(null) & 31));
        }
    }
    
    /// <summary>
    /// 全部をarg_flagに設定します。
    /// </summary>
    /// <param name="arg_flag">trueならオンにする、falseならオフにする</param>
    public void SetFlag(bool arg_flag)
    {
        var str = System.Enum.GetNames(this.flag_max.GetType());
        var val = System.Enum.GetValues(this.flag_max.GetType());
        // The loop stops one short of the last declared enum value, so that value is never changed
        // here.
        for (int i = 0; i < str.Length - 1; i++)
        {
            SetFlag((T)val.GetValue(i), arg_flag);
        }
    }

    /// <summary>
    /// GetFlagフラグ状態取得関数
    /// </summary>
    /// <param name="num">目的のフラグ</param>
    public bool GetFlag(T num)
    {
        // The bit is tested before the range check. Index 33 masks to bit 1, but ErrorCheck then
        // rejects it, so false is returned.
        if (((flag & BASE_FLAG << (num.ToInt32(null) & 31))) != 0)
        {
            if (!ErrorCheck(num))
                return true;
        }
        return false;
    }

    /// <summary>
    /// 全てのフラグ状態を配列形式で取得メソッド
    /// </summary>
    /// <returns>オンオフを配列で</returns>
    public bool[] GetFlags()
    {
        bool[] temp_flags = new bool[(this.flag_max.ToInt32(null))];
        var val = System.Enum.GetValues(this.flag_max.GetType());
        // Enum.GetValues returns values sorted by their unsigned numeric value, and the loop is
        // bounded by both the array length and the value count.
        for (int i = 0; i < temp_flags.Length && i < val.Length; i++)
        {
            temp_flags[i] = GetFlag((T)val.GetValue(i));
        }
        return temp_flags;
    }

    public void ShowFlag(T num)
    {
        Debug.Log(num.GetType().Name + "." + num.ToString() + ": " + GetFlag(num));
    }

    public void ShowAllFlag()
    {
        var str = System.Enum.GetNames(this.flag_max.GetType());
        var val = System.Enum.GetValues(this.flag_max.GetType());
        for (int i = 0; i < str.Length - 1; i++)
        {
            Debug.Log(this.flag_max.GetType().Name + "." + str[i] + ": " + GetFlag((T)val.GetValue(i)));
        }
    }
}
