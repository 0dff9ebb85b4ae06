/*
 * A UIScrollBar subclass with no added members; ExecuteInEditMode makes its scripts also run in
 * the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZombileScroll : UIScrollBar {
}
