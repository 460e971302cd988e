// Stand-in for the in-house web-view menu ad component AdWebViewMenu: src only declares a field of this type.
using UnityEngine;

public class AdWebViewMenu : MonoBehaviour
{
}
