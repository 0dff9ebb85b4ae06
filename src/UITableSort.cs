using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A very simple script that sorts the attached transforms.
/// </summary>

[AddComponentMenu("NGUI/Interaction/TableSort")]
[ExecuteInEditMode]
public class UITableSort : MonoBehaviour
{
    /// <summary>
    /// Whether the children will be repositioned vertically or horizontally
    /// </summary>
    
    public enum Direction
    {
        Down,
        Up
    }
    public enum SortRule
    {
        Default,
        Numeric,
    }
    public int columns = 0;
	
	/// <summary>
	/// Padding in pixels between cells.
	/// </summary>
	
	public Vector2 padding = Vector2.zero;
	
	/// <summary>
	/// If 'true', only active gameObjects will be considered for positioning children.
	/// </summary>

    public bool hideInactive = true;

	/// <summary>
	/// Direction children will be sorted in.
	/// </summary>
	
	public Direction direction = Direction.Down;
	
	/// <summary>
	/// If 'true', the list of children will be sorted when the positioning will be updated (alphabetic).
	/// </summary>

    public bool sorted = false;
	
	/// <summary>
	/// If 'true', the position of the cells will be updated every LateUpdate().
	/// </summary>

    public bool repositionNow = false;
	
	/// <summary>
	/// If 'true', the parent scroll view will be notified when the table's bounds change.
	/// </summary>

    public bool keepWithinPanel = false;
	
	/// <summary>
	/// Callback to trigger when the the array finishes repositioning its elements.
	/// </summary>

    public OnReposition onReposition;

    public SortRule sortRule;

    public delegate void OnReposition ();

    static public int SortByName(Transform a, Transform b)
    {
        return string.Compare(a.name,b.name);
    }

    /// <summary>
    /// Names must be integer strings, or Convert.ToInt32 throws. Only a strictly smaller number
    /// gives -1, so equal numbers never compare as 0.
    /// </summary>
    static public int SortByNum(Transform a, Transform b)
    {
        if (Convert.ToInt32(a.name) < Convert.ToInt32(b.name))
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
    // Cached children
    List<Transform> mChildren = new List<Transform>();
	
	// Panel that contains these children, if any
	UIPanel mPanel;
	
	// Draggable panel that contains these children
	UIDraggablePanel mDrag;
	
	// Whether the children will be repositioned during Start()
	bool mStarted = false;
	
	/// <summary>
	/// Used in repositioning calculations, grabs all children and sorts them alphabetically if desired.
	/// </summary>

    public List<Transform> children
    {
        get
        {
            // The cache is rebuilt only when it is empty; Reposition and RepositionNow clear it
            // first to force a fresh, re-sorted list.
            if(mChildren.Count == 0)
            {
                Transform t = transform;
                mChildren.Clear();
                for (int i = 0; i < t.childCount; ++i)
                {
                    Transform c = t.GetChild(i);
                    if (c)
                    {
                        if(!hideInactive || c.gameObject.active)
                            mChildren.Add(c);
                    }
                }
                if (sorted)
                {
                    if (sortRule == SortRule.Default)
                    {
                        mChildren.Sort(SortByName);
                    }
                    else if (sortRule == SortRule.Numeric)
                    {
                        mChildren.Sort(SortByNum);
                    }
                }
            }

            return mChildren;
        }
    }
	
	// Repositioning algorithm when cell uses variable size
	void RepositionVariableSize (List<Transform> children)
	{
		float x = 0f;
		float y = 0f;
		
		// `cols` is the number of lines and `rows` the cells per line. For example, 7 children
		// with 3 columns give 3 lines of 3 slots. When Count divides evenly, one line stays spare.
		// With columns 0, everything goes in a single line.
		int cols = columns > 0 ? children.Count / columns + 1 : 1;
		int rows = columns > 0 ? columns : children.Count;
		
		Bounds[,] bounds = new Bounds[cols, rows];
		Bounds[] boundsRows = new Bounds[rows];
		Bounds[] boundsCols = new Bounds[cols];
		
		int x0 = 0;
		int y0 = 0;
		
		// 排列孩子
		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			Transform t = children[i];
			Bounds b =  NGUIMath.CalculateRelativeWidgetBounds(t);
			// 和孩子自身缩放参数考虑与计算
			Vector3 scale = t.localScale;
			b.min = Vector3.Scale(b.min, scale);
			b.max = Vector3.Scale(b.max, scale);
			
			bounds[y0, x0] = b;
			// boundsRows is indexed by column and boundsCols by line. A default Bounds is a zero
			// box at the origin, so each union also contains the origin.
			boundsRows[x0].Encapsulate(b);
			boundsCols[y0].Encapsulate(b);
            
            // 每行有多少列，到后一行从第一列开始
            if (++x0 >= columns && columns > 0)
			{
				x0 = 0;
				++y0;
			}
		}

        x0 = 0;
		y0 = 0;
        
        // This walks the children in the same order as the first pass, so x0 and y0 pick the same
        // bounds cells.
        for (int i = 0, imax = children.Count; i < imax; ++i)
		{
            Transform t = children[i];
            Bounds b = bounds[y0, x0];
            Bounds br = boundsRows[x0];
            Bounds bc = boundsCols[y0];
            
            Vector3 pos = t.localPosition;
            
            // 和以前的孩子距离
			// Center the child within the row horizontally.
			pos.x = x + (b.extents.x - b.center.x);
			
			// Padding
			pos.x += b.min.x - br.min.x + padding.x;

            
            // Taken together, the two x steps give x - br.min.x + padding.x, so every cell in one
            // column shares the same offset.
            if (direction == Direction.Down)
            {
                // 和以前的孩子距离
			    // Center the child within the column vertically.
                pos.y = -y - (b.extents.y + b.center.y);
			
                // 高度差
                pos.y += (b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y;
            }
            else
            {
                // Up puts the bottom edge at y instead.
                pos.y = y + (b.extents.y - b.center.y);
			
                // 高度差
                pos.y += (b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y;
            }
            // 计算行资料
            x += br.max.x - br.min.x + padding.x * 2f;
			
			t.localPosition = pos;
			
            // 跳转下一行算法
            if (++x0 >= columns && columns > 0)
			{
                x0 = 0;
                ++y0;
                x = 0f;
                // A new line resets x and moves y down by the line height plus double padding.
                y += bc.size.y + padding.y * 2f;
			}
		}
    }
	/// <summary>
	/// Mark as dirty, so it's repositioned on Update.
	/// </summary>
	
	public void Reposition ()
	{
		// Before Start, this only sets the flag, and LateUpdate does the layout later.
		if (mStarted)
		{
            Transform myTrans = transform;

            mChildren.Clear();
            List<Transform> ch = children;

            if (ch.Count > 0)
                RepositionVariableSize(ch);

            
			// Re-enable the drag script
			if (mPanel != null && mDrag == null)
			{
				// mPanel is set only when keepWithinPanel is on, so otherwise nothing is
				// constrained.
				mPanel.ConstrainTargetToBounds(myTrans, true);
			}
            
			// Notify the draggable panel
			if (mDrag != null)
			{
				mDrag.UpdateScrollbars(true);
				mDrag.RestrictWithinBounds(true);
			}
		}
		else repositionNow = true;
	}

    /// <summary>
    /// This runs even before Start. Unlike Reposition, it skips RestrictWithinBounds and never
    /// fires onReposition.
    /// </summary>
    public void RepositionNow()
    {
        Transform myTrans = transform;
        mChildren.Clear();
        List<Transform> ch = children;

        if (ch.Count > 0)
            RepositionVariableSize(ch);

        // Re-enable the drag script
        if (mPanel != null && mDrag == null)
        {
            mPanel.ConstrainTargetToBounds(myTrans, true);
        }

        // Notify the draggable panel
        if (mDrag != null)
        {
            mDrag.UpdateScrollbars(true);
        }
        
    }
	// Start this instance and perform delayed repositioning if necessary
	void Start ()
	{
		mStarted = true;
		if (keepWithinPanel)
		{
			mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
		Reposition();
	}
	
	// Update this instance, perform repositioning as necessary
	void LateUpdate ()
	{
		if (repositionNow)
		{
			// The flag is cleared first, so onReposition fires only through this path.
			repositionNow = false;
			Reposition();
			if (onReposition != null) onReposition();
		}
	}
}
