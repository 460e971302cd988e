using UnityEngine;

/// <summary>
/// フラグのenumをインスペクタでマスク表示するための属性
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{
}
