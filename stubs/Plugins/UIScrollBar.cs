// Stand-in for NGUI 2.x's UIScrollBar (written from its callers): the base of ZombileScroll; nothing
// reads or sets a bar here.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
