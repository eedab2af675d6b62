/*
 * Turns an NGUI scroll view into a recycling list: a small pool of cells, enough to fill the
 * clipped panel plus one extra row, is moved and refilled with data indices as the content
 * scrolls. Reposition must run first to measure rows and columns and build the pool. SetContent
 * then sets the item count, fixes the bounds, places the view and fills the pool. After that,
 * scrollbar and drag updates call OnContentChanged, which lays out only the rows that newly came
 * into view. Looping keeps three pages of virtual rows and jumps a page at either edge, and
 * optional snapping and curving act on whole rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("NGUI/UI/UJ Scroll View")]
public class UjScrollView : UIScrollView
{
    /// <summary>
    /// Receives the scroll view's transform as parent and must return the new cell's Transform.
    /// </summary>
    public delegate Transform OnItemCreate(Transform parent);
    /// <summary>
    /// Fills a cell for a data index; newly created pool cells get index -1.
    /// </summary>
    public delegate void OnItemUpdate(Transform obj, int index);
    public delegate void OnItemUpdate<T>(T obj, int index) where T : Component;
    public delegate void OnDragFinishIndex(int index);

    /// <summary>
    /// With non-empty content, SetContent keeps three pages of virtual rows and wraps data indices,
    /// so scrolling never ends.
    /// </summary>
    public bool looping;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>
    /// Spring strength used when snapping to a row after a drag or a page turn.
    /// </summary>
    public float alignStrength = 8f;

    public UIWidget backgroundWidget;
    public GameObject templateObject;
    /// <summary>
    /// Caps the cells per row when above zero; the count is still at least one.
    /// </summary>
    public int maxPerLine;
    public float paddingLeft;
    public float paddingTop;

    /// <summary>
    /// Nonzero enables curving; smaller magnitudes give a larger, flatter circle and the sign
    /// chooses the bend direction.
    /// </summary>
    [Range(-1f, 1f)]
    public float curvePeak;
    [Range(-1f, 1f)]
    public float curveOffset;
    /// <summary>
    /// Nonzero enables snapping after drags; a positive value is also the fraction of a cell a drag
    /// must cover to leave the last snapped row.
    /// </summary>
    [Range(0f, 0.5f)]
    public float alignThreshold;

    public OnDragFinishIndex onDragFinishIndex;
    public OnItemCreate onItemCreate;
    public OnItemUpdate onItemAligned;

    /// <summary>
    /// -1 means no content is set and most updates return early; otherwise it is the number of
    /// virtual cells, which in looping mode is three pages of rows times columns.
    /// </summary>
    protected int mItemCount = -1;
    /// <summary>
    /// Pool of reused cells used as a ring: virtual cell i is shown by slot i % mObjs.Length.
    /// </summary>
    protected Transform[] mObjs;

    // 滚动视图相关变量
    protected int mCols;
    /// <summary>
    /// mRows is the pool's row count along the scroll axis (a row is a vertical stack of cells when
    /// scrolling horizontally) and mCols the cells per row; mTotalRows counts virtual rows and
    /// mCurrentRow is the first virtual row the pool holds.
    /// </summary>
    protected int mRows;
    protected int mTotalRows;
    protected int mCurrentRow;
    /// <summary>
    /// mLoopCount is the real item count in looping mode and 0 otherwise; mLoopIndex is added to a
    /// virtual index, modulo mLoopCount, to get the data index.
    /// </summary>
    protected int mLoopCount;
    protected int mLoopIndex;
    /// <summary>
    /// Row last snapped to by a drag or page turn; TurnPage and OnContentAligned start from it.
    /// </summary>
    protected int mLastDraggedRow;
    /// <summary>
    /// Local position of the first cell's center; rows step away from it along the scroll axis.
    /// </summary>
    protected float mOffsetLeft;
    protected float mOffsetTop;
    /// <summary>
    /// Zero means no curving.
    /// </summary>
    protected float mCurveRadius;
    protected float mCurveOffset;
    
    protected OnItemUpdate onItemUpdate;

    static void defaultUpdater(Transform obj, int index) { }

    public void SetContent(int count, OnItemUpdate setter = null, bool keepPostiton = false)
    {
        // Content is marked unset first, so an early return leaves the view inert.
        mItemCount = -1;
        // mRows stays 0 until Reposition has measured a clipped panel with valid cell sizes.
        if (mRows <= 0)
        {
            return;
        }

        if (count < 0)
        {
            count = 0;
        }

        if (setter == null)
        {
            setter = defaultUpdater;
        }
        onItemUpdate = setter;

        // Example: 10 items, 3 rows and 2 columns give 18 virtual cells in 9 rows and mLoopIndex
        // 4, so virtual cell 6, the first of row 3 where the view starts, maps to (6 + 4) % 10 =
        // 0, the first item.
        if (looping && count > 0)
        {
            keepPostiton = false;
            mLoopCount = count;
            mCurrentRow = mRows - 1;
            mLastDraggedRow = mRows;
            mItemCount = mRows * mCols * 3;
            mLoopIndex = mLoopCount - mRows * mCols;
            // A page larger than the data gives a negative offset, which is wrapped into range: 4
            // items with 6 cells per page give -2, then 4 - 2 % 4 = 2.
            if (mLoopIndex < 0)
            {
                mLoopIndex = mLoopCount - -mLoopIndex % mLoopCount;
            }
        }
        else
        {
            mLoopCount = 0;
            mCurrentRow = 0;
            mLastDraggedRow = 0;
            mItemCount = count;
        }

        // Rounds up: 7 cells in 3 columns give 3 rows.
        mTotalRows = (mItemCount + mCols - 1) / mCols;

        Vector3 center = Vector3.zero;
        Vector3 size = Vector3.zero;
        Vector4 clip = mPanel.baseClipRegion;

        // 根据方向设定区域
        if (movement == Movement.Horizontal)
        {
            if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                // The soft edges on both sides are excluded from the usable width.
                clip.z -= mPanel.clipSoftness.x + mPanel.clipSoftness.x;
            }

            // Centers the first row at the clip's leading edge and the cells of a row about the
            // clip's center across the axis, then applies padding.
            mOffsetLeft = clip.x - (clip.z - cellWidth) * 0.5f + paddingLeft;
            mOffsetTop = clip.y + (mCols - 1) * cellHeight * 0.5f - paddingTop;

            float totalWidth = cellWidth * mTotalRows;
            float extra = totalWidth - clip.z;

            // Longer content gets bounds that start at the clip's left edge and extend past it;
            // shorter content just uses the clip, leaving nothing to scroll.
            if (extra > 0f)
            {
                size.x = totalWidth;
                center.x = clip.x + extra * 0.5f;
            }
            else
            {
                size.x = clip.z;
                center.x = clip.x;
            }

            center.y = clip.y;
            size.y = clip.w;
        }
        else
        {
            if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                clip.w -= mPanel.clipSoftness.y + mPanel.clipSoftness.y;
            }

            mOffsetTop = clip.y + (clip.w - cellHeight) * 0.5f - paddingTop;
            mOffsetLeft = clip.x - (mCols - 1) * cellWidth * 0.5f + paddingLeft;

            float totalHeight = cellHeight * mTotalRows;
            float extra = totalHeight - clip.w;

            if (extra > 0f)
            {
                size.y = totalHeight;
                // Content grows downward, so the center moves down by half the excess.
                center.y = clip.y - extra * 0.5f;
            }
            else
            {
                size.y = clip.w;
                center.y = clip.y;
            }

            center.x = clip.x;
            size.x = clip.z;
        }

        // These computed bounds are used directly, so the base class never measures the pooled
        // children, which cover only a few rows.
        mCalculatedBounds = true;
        mBounds = new Bounds(center, size);

        // Stops any running spring so it does not override the position set below.
        DisableSpring();
        Vector2 cro = mPanel.clipOffset;
        Vector3 pos = mTrans.localPosition;

        // Keeps the current scroll where possible: the panel is moved back inside the new bounds
        // if its offset lies before the start or past the end, and mCurrentRow is derived from the
        // clip offset.
        if (keepPostiton)
        {
            // 根据方向摆放内容
            if (movement == Movement.Horizontal)
            {
                if (cro.x < 0f)
                {
                    pos.x += cro.x;
                }
                else
                {
                    float overflow = cro.x - size.x + clip.z;
                    if (overflow > 0f)
                    {
                        pos.x += overflow;
                    }
                }

                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
                {
                    cro.x -= mPanel.clipSoftness.x;
                }

                mCurrentRow = Mathf.FloorToInt(cro.x / cellWidth);
            }
            else
            {
                if (cro.y > 0f)
                {
                    pos.y += cro.y;
                }
                else
                {
                    float overflow = cro.y + size.y - clip.w;
                    if (overflow < 0f)
                    {
                        pos.y += overflow;
                    }
                }

                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
                {
                    cro.y += mPanel.clipSoftness.y;
                }
                mCurrentRow = Mathf.FloorToInt(-cro.y / cellHeight);
            }

            // Keeps the pool window inside the virtual rows; the lower clamp runs last, so fewer
            // rows than the pool gives 0.
            if (mCurrentRow > mTotalRows - mRows)
            {
                mCurrentRow = mTotalRows - mRows;
            }

            if (mCurrentRow < 0)
            {
                mCurrentRow = 0;
            }

            // Only animates when the clamp actually moved the panel.
            if (pos != mTrans.localPosition)
            {
                SpringPanel.Begin(mPanel.gameObject, pos, 13f);
            }
        }
        else
        {
            // Resets scrolling to the start while keeping panel position plus clip offset
            // constant, so the clip stays put as the content moves. In looping mode the view
            // starts one page in, leaving a page of rows to scroll back into.
            Vector2 coroShift = Vector2.zero;
            if (movement == Movement.Horizontal)
            {
                if (mLoopCount != 0)
                {
                    coroShift.x = cellWidth * mRows;
                }
            }
            else
            {
                if (mLoopCount != 0)
                {
                    coroShift.y = cellHeight * -mRows;
                }
            }
            pos.x = pos.x + cro.x - coroShift.x;
            pos.y = pos.y + cro.y - coroShift.y;

            mPanel.clipOffset = coroShift;
            mTrans.localPosition = pos;
        }

        // Lays out the whole pool window, curves it and updates the scrollbars without
        // recalculating bounds.
        UpdateContentWithRange(mCurrentRow, mCurrentRow + mRows, onItemUpdate);
        UpdatePositionWithCurve();

        base.UpdateScrollbars(false);

        // Reports the initially aligned item when snapping is enabled.
        if (alignThreshold != 0f)
        {
            OnContentAligned();
        }

        // 背景处理
        if (backgroundWidget != null)
        {
            int w = Mathf.FloorToInt(size.x);
            int h = Mathf.FloorToInt(size.y);
            if (w <= 0 || h <= 0)
            {
                backgroundWidget.gameObject.SetActive(false);
            }
            else
            {
                backgroundWidget.gameObject.SetActive(true);
                backgroundWidget.transform.localPosition = center;
                backgroundWidget.SetDimensions(w, h);
            }
        }
    }

    /// <summary>
    /// Refills the cells now shown without moving them; the updater defaults to the one given to
    /// SetContent.
    /// </summary>
    public void UpdateContent(OnItemUpdate updater = null)
    {
        if (mItemCount < 0)
        {
            return;
        }

        if (updater == null)
        {
            updater = onItemUpdate;
        }

        int idx = mCurrentRow * mCols;
        int itemCount= mRows * mCols;
        // Pool slot of the first shown cell, by the ring mapping.
        int k = idx % mObjs.Length;

        int totalCount;
        if (mLoopCount != 0)
        {
            totalCount = mLoopCount;
            idx = (idx + mLoopIndex) % mLoopCount;
        }
        else
        {
            totalCount = mItemCount;
            // Without looping, stops at the last item so slots past the end are not refilled.
            if (itemCount + idx > mItemCount)
            {
                itemCount = mItemCount - idx;
            }
        }

        while (--itemCount >= 0)
        {
            updater(mObjs[k], idx);

            // Wrapping only applies in looping mode, where totalCount is the real count.
            if (++idx >= totalCount)
            {
                idx = 0;
            }

            if (++k >= mObjs.Length)
            {
                k = 0;
            }
        }
    }

    /// <summary>
    /// Lays out virtual rows from startIdx up to, but not including, endIdx: each cell is
    /// positioned, activated and filled, or hidden when its index is past the end without looping.
    /// Rows advance along the scroll axis, and the cells in a row run downward when horizontal or
    /// rightward when vertical.
    /// </summary>
    void UpdateContentWithRange(int startIdx, int endIdx, OnItemUpdate updater)
    {
        int idx = startIdx * mCols;
        int k = idx % mObjs.Length;
        int rowCount = endIdx - startIdx;

        int totalCount = mItemCount;
        if (mLoopCount != 0)
        {
            totalCount = mLoopCount;
            idx = (idx + mLoopIndex) % mLoopCount;
        }

        Vector3 pos = Vector3.zero;

        if (movement == Movement.Horizontal)
        {
            pos.x = mOffsetLeft + cellWidth * startIdx;
            
            while (--rowCount >= 0)
            {
                pos.y = mOffsetTop;

                for (int i = mCols; i > 0; )
                {
                    Transform t = mObjs[k];

                    // A hidden cell still advances idx and the slot, so the ring mapping stays
                    // aligned.
                    if (idx >= totalCount)
                    {
                        t.gameObject.SetActive(false);
                        ++idx;
                    }
                    else
                    {
                        t.localPosition = pos;
                        t.gameObject.SetActive(true);
                        updater(t, idx);
                        pos.y -= cellHeight;

                        // Looping wraps the data index; without looping idx keeps growing, so the
                        // rest of the row is hidden.
                        if (++idx >= totalCount && mLoopCount != 0)
                        {
                            idx = 0;
                        }
                    }

                    if (++k >= mObjs.Length)
                    {
                        k = 0;
                    }

                    --i;
                }
                pos.x += cellWidth;
            }
        }
        else
        {
            pos.y = mOffsetTop - cellHeight * startIdx;

            while (--rowCount >= 0)
            {
                pos.x = mOffsetLeft;

                for (int i = mCols; i > 0; )
                {

                    Transform t = mObjs[k];
                    
                    if (idx >= totalCount)
                    {
                        t.gameObject.SetActive(false);
                        ++idx;
                    }
                    else
                    {
                        t.localPosition = pos;
                        t.gameObject.SetActive(true);
                        updater(t, idx);
                        pos.x += cellWidth;

                        if (++idx >= totalCount && mLoopCount != 0)
                        {
                            idx = 0;
                        }
                    }

                    if (++k >= mObjs.Length)
                    {
                        k = 0;
                    }

                    --i;
                }
                pos.y -= cellHeight;
            }
        }
    }

    /// <summary>
    /// Shifts each shown row across the scroll axis so rows lie on a circle of radius R =
    /// mCurveRadius. A row moves by R - sqrt(R² - d²), where d is its distance from the clip center
    /// minus mCurveOffset; R 100 and d 60 give 100 - 80 = 20. A negative R bends the other way. The
    /// pool is walked a row at a time, which needs its length to be a multiple of mCols, and rows
    /// off screen or beyond the circle keep their positions.
    /// </summary>
    void UpdatePositionWithCurve()
    {
        if (mCurveRadius == 0f)
        {
            return;
        }

        Vector4 clip = mPanel.baseClipRegion;

        float clipPos;
        float clipSpan;

        if (movement == Movement.Horizontal)
        {
            clipPos = clip.x + mPanel.clipOffset.x;
            // Half the clip plus half a cell: a row whose center is farther from the clip center
            // is off screen.
            clipSpan = (clip.z + cellWidth) * 0.5f;
        }
        else
        {
            clipPos = clip.y + mPanel.clipOffset.y;
            clipSpan = (clip.w + cellHeight) * 0.5f;
        }
        
        Vector3 pos = Vector3.zero;
        float cv2 = mCurveRadius * mCurveRadius;

        bool negCurve = mCurveRadius < 0f;
        for (int i = 0, imax = mObjs.Length; i < imax; )
        {
            Transform t = mObjs[i];

            // An inactive first cell means the whole row is empty, so it is skipped.
            if (!t.gameObject.activeSelf)
            {
                i += mCols;
                continue;
            }

            if (movement == Movement.Horizontal)
            {
                float posx = t.localPosition.x;
                pos.x = posx;

                posx -= clipPos;

                if (Mathf.Abs(posx) > clipSpan)
                {
                    i += mCols;
                    continue;
                }

                posx -= mCurveOffset;
                // This becomes R² - d²; a negative value means the row lies beyond the circle.
                posx = cv2 - posx * posx;
                if (posx < 0f)
                {
                    i += mCols;
                    continue;
                }

                if (negCurve)
                {
                    pos.y = mOffsetTop + mCurveRadius + Mathf.Sqrt(posx);
                }
                else
                {
                    pos.y = mOffsetTop + mCurveRadius - Mathf.Sqrt(posx);
                }

                for (int j = mCols; j > 0; )
                {
                    t = mObjs[i];
                    // Stops at the first hidden cell and jumps i to the next row start.
                    if (!t.gameObject.activeSelf)
                    {
                        i += j;
                        break;
                    }

                    t.localPosition = pos;
                    
                    pos.y -= cellHeight;

                    --j;
                    ++i;
                }
            }
            else
            {
                float posy = t.localPosition.y;
                pos.y = posy;

                posy -= clipPos;

                if (Mathf.Abs(posy) > clipSpan)
                {
                    i += mCols;
                    continue;
                }

                posy -= mCurveOffset;
                posy = cv2 - posy * posy;
                if (posy < 0f)
                {
                    i += mCols;
                    continue;
                }


                if (negCurve)
                {
                    pos.x = mOffsetLeft + mCurveRadius + Mathf.Sqrt(posy);
                }
                else
                {
                    pos.x = mOffsetLeft + mCurveRadius - Mathf.Sqrt(posy);
                }

                for (int j = mCols; j > 0; )
                {
                    t = mObjs[i];
                    if (!t.gameObject.activeSelf)
                    {
                        i += j;
                        break;
                    }

                    t.localPosition = pos;
                    
                    pos.x += cellWidth;

                    --j;
                    ++i;
                }
            }            
        }
    }

    /// <summary>
    /// Jumps the pool one page of mRows rows back when forward is true, or one page ahead
    /// otherwise, with no visible change: cells, clip offset, panel position and any running spring
    /// target move by the same distance. mLoopIndex shifts by a page of cells so each virtual row
    /// still shows the same data, and since a page equals the pool size, each row also keeps its
    /// slot.
    /// </summary>
    void UpdatePositionWithLoop(bool forward)
    {
        float span;
        if (forward)
        {
            mCurrentRow -= mRows;
            mLastDraggedRow -= mRows;
            // Example: 10 items, a 6-cell page and offset 4 give (4 + 6) % 10 = 0; virtual cell
            // 12, which showed (12 + 4) % 10 = 6, becomes cell 6 and still shows item 6.
            mLoopIndex = (mLoopIndex + mRows * mCols) % mLoopCount;
            span = -mRows;
        }
        else
        {
            mCurrentRow += mRows;
            mLastDraggedRow += mRows;
            mLoopIndex -= mRows * mCols;
            if (mLoopIndex < 0)
            {
                mLoopIndex = mLoopCount - -mLoopIndex % mLoopCount;
            }
            span = mRows;
        }

        if (movement == Movement.Horizontal)
        {
            span *= cellWidth;

            for (int i = 0; i < mObjs.Length; i++)
            {
                Transform t = mObjs[i];
                Vector3 pos = t.localPosition;
                pos.x += span;
                t.localPosition = pos;
            }

            Vector2 cro = mPanel.clipOffset;
            cro.x += span;
            mPanel.clipOffset = cro;

            Vector3 pos2 = mTrans.localPosition;
            pos2.x -= span;
            mTrans.localPosition = pos2;

            // Moving the spring target as well keeps an ongoing snap heading to the same visible
            // spot.
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null && sp.enabled)
            {
                sp.target.x -= span;
            }
        }
        else
        {
            span *= cellHeight;

            for (int i = 0; i < mObjs.Length; i++)
            {
                Transform t = mObjs[i];
                Vector3 pos = t.localPosition;
                pos.y -= span;
                t.localPosition = pos;
            }

            Vector2 cro = mPanel.clipOffset;
            cro.y -= span;
            mPanel.clipOffset = cro;

            Vector3 pos2 = mTrans.localPosition;
            pos2.y += span;
            mTrans.localPosition = pos2;

            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null && sp.enabled)
            {
                sp.target.y += span;
            }
        }
    }

    /// <summary>
    /// Runs after each scroll change: finds the virtual rows the clip covers, wraps looping content
    /// at the edges, and lays out only the rows that entered the view and are not already in the
    /// pool window.
    /// </summary>
    void OnContentChanged()
    {
        // With no content set and no template, the view builds itself from its children:
        // Reposition sets mItemCount to the child count, which is passed to SetContent before
        // SetContent resets it.
        if (mItemCount < 0)
        {
            if (templateObject == null)
            {
                Reposition(null);
                SetContent(mItemCount, null, false);
            }
            return;
        }

        // f1 is the first visible row as a fraction and f2 the number of rows the clip spans;
        // 200-wide cells, a 500-wide clip and offset 300 give f1 1.5 and f2 2.5, so rows 1 up to
        // 4.
        float f1, f2;
        if (movement == Movement.Horizontal)
        {
            f2 = mPanel.baseClipRegion.z / cellWidth;
            f1 = mPanel.clipOffset.x;
            if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                f1 -= mPanel.clipSoftness.x;
            }
            f1 /= cellWidth;
        }
        else
        {
            f2 = mPanel.baseClipRegion.w / cellHeight;
            f1 = mPanel.clipOffset.y;
            if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                f1 += mPanel.clipSoftness.y;
            }
            f1 = -f1 / cellHeight;
        }

        int first = Mathf.FloorToInt(f1);
        int last = Mathf.CeilToInt(f1 + f2);

        // In looping mode, reaching the first row or the last virtual row jumps the pool a page
        // and shifts the computed range with it.
        if (first <= 0)
        {
            if (mLoopCount != 0)
            {
                first += mRows;
                last += mRows;
                UpdatePositionWithLoop(false);
            }
            else
            {
                first = 0;
            }
        }

        if (last >= mTotalRows)
        {
            if (mLoopCount != 0)
            {
                first -= mRows;
                last -= mRows;
                UpdatePositionWithLoop(true);
            }
            else
            {
                last = mTotalRows;
            }
        }

        // Scrolling toward later rows; rowcur is the first row after the pool window. If the
        // visible range ends before it, or no rows remain, only the curve is refreshed.
        if (first >= mCurrentRow)
        {
            // 向上滚动

            int rowcur = mCurrentRow + mRows;
            if (last <= rowcur || rowcur >= mTotalRows)
            {
                UpdatePositionWithCurve();
                return;
            }
            
            // Moves the window to start at first, kept inside the virtual rows, and lays out only
            // rows from rowcur on; earlier rows are already in place, and the new ones reuse the
            // slots of rows that left the window.
            mCurrentRow = first;
            last = first + mRows;
            if (last > mTotalRows)
            {
                last = mTotalRows;
                mCurrentRow = mTotalRows - mRows;
            }

            if (first < rowcur)
            {
                first = rowcur;
            }
        }
        else
        {
            // 向下滚动
            first = last - mRows;
            if (first < 0)
            {
                first = 0;
            }

            // Only rows before the old window start need new content; later rows are already laid
            // out.
            if (last > mCurrentRow)
            {
                last = mCurrentRow;
            }

            mCurrentRow = first;
        }

        UpdateContentWithRange(first, last, onItemUpdate);        
        UpdatePositionWithCurve();
    }

    /// <summary>
    /// Snaps after a drag: estimates where momentum would carry the scroll, rounds that to a row,
    /// clamps it when not looping, reports it through onDragFinishIndex and springs the panel so
    /// that row sits at the clip's leading edge.
    /// </summary>
    void OnContentDragged()
    {
        if (mItemCount < 0)
        {
            return;
        }

        float f1, f2;

        Vector3 pos = mTrans.localPosition;
        // The remaining momentum, scaled by a fixed factor and converted to local units, is
        // subtracted to estimate the resting offset.
        float fa = momentumAmount * 0.33179176f;

        if (movement == Movement.Horizontal)
        {
            f2 = mPanel.baseClipRegion.z / cellWidth;
            f1 = mPanel.clipOffset.x;
            // pos becomes panel position plus clip offset, the constant sum from which the target
            // position is found.
            pos.x += f1;
            f1 = (f1 - fa * mMomentum.x * mTrans.worldToLocalMatrix.m00) / cellWidth;
        }
        else
        {
            f2 = mPanel.baseClipRegion.w / cellHeight;
            f1 = mPanel.clipOffset.y;
            pos.y += f1;
            f1 = (fa * mMomentum.y * mTrans.worldToLocalMatrix.m11 - f1) / cellHeight;
        }

        int row = Mathf.RoundToInt(f1);

        // 调整对齐判断
        if (row == mLastDraggedRow && alignThreshold > 0f)
        {
            float movef = row - f1;
            if (movef > alignThreshold)
            {
                row--;
            }
            else if (movef < -alignThreshold)
            {
                row++;
            }
        }

        // Without looping the row stays between 0 and the last row that still fills the clip;
        // content shorter than the clip always goes back to 0.
        if (mLoopCount == 0)
        {
            if (row <= 0)
            {
                row = 0;
            }
            else
            {
                int visibles = mTotalRows - Mathf.FloorToInt(f2);
                if (visibles <= 0)
                {
                    row = 0;
                }
                else if (row > visibles)
                {
                    row = visibles;
                }
            }
        }

        mLastDraggedRow = row;
        // Clears momentum so the base scroll view does not keep moving against the spring.
        mMomentum = Vector3.zero;

        // Target position at which the clip offset equals the row times the cell size.
        if (movement == Movement.Horizontal)
        {
            pos.x -= cellWidth * row;
        }
        else
        {
            pos.y += cellHeight * row;
        }

        if (onDragFinishIndex != null)
        {
            onDragFinishIndex(row);
        }

        // OnContentAligned runs when the spring finishes.
        SpringPanel.Begin(gameObject, pos, alignStrength).onFinished = OnContentAligned;
    }

    /// <summary>
    /// Measures the grid and builds the cell pool; must run before SetContent. It resets content
    /// and curving first, then returns early with mRows 0 for non-positive cell sizes or an
    /// unclipped panel.
    /// </summary>
    public void Reposition(OnItemUpdate updater = null)
    {
        mRows = 0;
        mItemCount = -1;
        mCurveRadius = 0f;

        if (cellWidth <= 0f || cellHeight <= 0f)
        {
            return;
        }

        if (updater == null)
        {
            updater = defaultUpdater;
        }

        mTrans = transform;
        mPanel = GetComponent<UIPanel>();

        // Without a template, the active children become both pool and content, except the
        // background and names starting with an underscore, sorted by name with string comparison.
        if (templateObject == null)
        {
            Transform bgTrans = backgroundWidget != null ? backgroundWidget.transform : null;
            List<Transform> list = new List<Transform>(mTrans.childCount);

            for (int i = 0; i < mTrans.childCount; i++)
            {
                Transform t = mTrans.GetChild(i);
                if (t == bgTrans)
                {
                    continue;
                }

                if (!t.gameObject.activeSelf)
                {
                    continue;
                }

                if (t.name.StartsWith("_"))
                {
                    continue;
                }

                list.Add(t);
            }

            list.Sort((Transform a, Transform b) => { return a.name.CompareTo(b.name); });

            mObjs = list.ToArray();
            mItemCount = mObjs.Length;

            // Each child is filled once with its own index.
            for (int i = 0; i < mItemCount; ++i)
            {
                updater(mObjs[i], i);
            }
        }

        // 计算分配
        switch (mPanel.clipping)
        {
            case UIDrawCall.Clipping.None:
                return;

            case UIDrawCall.Clipping.SoftClip:
            case UIDrawCall.Clipping.TextureMask:
                break;

            default:
                break;
        }

        Vector4 clip = mPanel.baseClipRegion;
        switch (movement)
        {
            case Movement.Horizontal:
                // One row more than the clip holds covers partial rows at both edges: a 500-wide
                // clip and 200-wide cells give 3 + 1 = 4. Across the axis only whole cells count,
                // after the soft edges are removed.
                mRows = Mathf.CeilToInt(clip.z / cellWidth) + 1;
                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
                {
                    clip.w -= mPanel.clipSoftness.y + mPanel.clipSoftness.y;
                }
                mCols = Mathf.FloorToInt(clip.w / cellHeight);
                break;

            case Movement.Vertical:
                mRows = Mathf.CeilToInt(clip.w / cellHeight) + 1;
                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
                {
                    clip.z -= mPanel.clipSoftness.x + mPanel.clipSoftness.x;
                }
                mCols = Mathf.FloorToInt(clip.z / cellWidth);
                break;
            default:
                return;
        }

        if (mCols <= 1)
        {
            mCols = 1;
        }
        else if (maxPerLine > 0 && mCols > maxPerLine)
        {
            mCols = maxPerLine;
        }

        // r is a quarter of the clip plus a cell along the axis; curvePeak 1 gives radius 2r and
        // smaller magnitudes give larger radii, 0.5 giving 2.5r. The curve offset is limited by
        // how far the radius exceeds 2r, so it is 0 when curvePeak is 1.
        if (curvePeak != 0f)
        {
            float r;
            if (movement == Movement.Horizontal)
            {
                r = (clip.z + cellWidth) * 0.25f;
            }
            else
            {            
                r = (clip.w + cellHeight) * 0.25f;
            }
            mCurveRadius = r * curvePeak + r / curvePeak;
            r += r;
            mCurveOffset = Mathf.Min(Mathf.Abs(mCurveRadius) - r, r) * curveOffset;
        }

        // Snapping is hooked to drag end on the view and its scroll bars only when alignThreshold
        // is set; otherwise those handlers are cleared.
        if (alignThreshold != 0f)
        {
            onDragFinished = OnContentDragged;
            if (horizontalScrollBar != null)
            {
                horizontalScrollBar.onDragFinished = OnContentDragged;
            }
            if (verticalScrollBar != null)
            {
                verticalScrollBar.onDragFinished = OnContentDragged;
            }
        }
        else
        {
            onDragFinished = null;
            if (horizontalScrollBar != null)
            {
                horizontalScrollBar.onDragFinished = null;
            }
            if (verticalScrollBar != null)
            {
                verticalScrollBar.onDragFinished = null;
            }
        }

        // Pool size: one page of rows and columns.
        int k = mCols * mRows;
        
        if (templateObject == null)
        {
            // Every child must stay in the pool, so rows grow to fit them: 10 children with 2
            // columns and 4 rows give 5 rows.
            if (k < mObjs.Length)
            {
                mRows = (mObjs.Length + mCols - 1) / mCols;
                k = mCols * mRows;
            }
        }

        if (mObjs == null || mObjs.Length < k)
        {
            // Array.Resize keeps existing cells and leaves new slots null for the loop below; a
            // null array becomes a new one.
            Array.Resize(ref mObjs, k);

            // New cells come from onItemCreate when set, otherwise from clones of the template or
            // the first existing cell; each starts inactive and gets index -1.
            if (onItemCreate != null)
            {
                for (int i = 0; i < k; ++i)
                {
                    Transform t = mObjs[i];
                    if (t != null)
                    {
                        continue;
                    }

                    t = onItemCreate.Invoke(mTrans);
                    t.name = $"svi{i:D2}";
                    t.gameObject.SetActive(false);
                    mObjs[i] = t;
                    updater(t, -1);
                }
            }
            else
            {
                Transform trans;
                if (templateObject == null)
                {
                    trans = mObjs[0];
                    if (trans == null)
                    {
                        // With no cell to clone, an empty zero-scale object is made as the source.
                        trans = new GameObject().transform;
                        trans.SetParent(mTrans, false);
                        trans.name = "svi00";
                        trans.localPosition = Vector3.zero;
                        trans.localRotation = Quaternion.identity;
                        trans.localScale = Vector3.zero;
                        trans.gameObject.layer = gameObject.layer;
                        trans.gameObject.SetActive(false);
                        mObjs[0] = trans;
                        updater(trans, -1);
                    }
                }
                else
                {
                    trans = templateObject.transform;
                    // The template itself is hidden; only its clones are shown.
                    templateObject.SetActive(false);
                }

                for (int i = 0; i < k; ++i)
                {
                    Transform t = mObjs[i];
                    if (t != null)
                    {
                        continue;
                    }

                    t = GameObject.Instantiate(trans.gameObject).transform;
                    t.SetParent(trans.parent, false);
                    t.name = $"svi{i:D2}";
                    t.localPosition = trans.localPosition;
                    t.localRotation = trans.localRotation;
                    t.localScale = trans.localScale;
                    t.gameObject.layer = trans.gameObject.layer;
                    t.gameObject.SetActive(false);
                    mObjs[i] = t;
                    updater(t, -1);
                }
            }
        }
        else if (mObjs.Length > k)
        {
            // Cells beyond the page are destroyed.
            for (int i = k; i < mObjs.Length; ++i)
            {
                Destroy(mObjs[i].gameObject);
            }
            Array.Resize(ref mObjs, k);
        }
    }

    public void NextPage()
    {
        TurnPage(1);
    }

    public void PreviousPage()
    {
        TurnPage(-1);
    }

    /// <summary>
    /// Springs to the row turnNumber rows from the last snapped one, with the same clamping,
    /// reporting and target as a finished drag but no momentum estimate.
    /// </summary>
    public void TurnPage(int turnNumber)
    {
        int row = mLastDraggedRow + turnNumber;
        Vector3 pos = mTrans.localPosition;

        if (movement == Movement.Horizontal)
        {
            pos.x += mPanel.clipOffset.x;
        }
        else
        {
            pos.y += mPanel.clipOffset.y;
        }

        // Looping content is not clamped.
        if (mLoopCount == 0)
        {
            if (row <= 0)
            {
                row = 0;
            }
            else
            {
                float visibleRows = movement == Movement.Horizontal
                    ? mPanel.baseClipRegion.z / cellWidth
                    : mPanel.baseClipRegion.w / cellHeight;
                int visibles = mTotalRows - Mathf.FloorToInt(visibleRows);
                if (visibles <= 0)
                {
                    row = 0;
                }
                else if (row > visibles)
                {
                    row = visibles;
                }
            }
        }

        mLastDraggedRow = row;
        mMomentum = Vector3.zero;

        if (movement == Movement.Horizontal)
        {
            pos.x -= cellWidth * row;
        }
        else
        {
            pos.y += cellHeight * row;
        }

        if (onDragFinishIndex != null)
        {
            onDragFinishIndex(row);
        }

        SpringPanel.Begin(gameObject, pos, alignStrength).onFinished = OnContentAligned;
    }

    /// <summary>
    /// The typed overloads wrap the setter so it receives the cell's component of type T, looked up
    /// on each call.
    /// </summary>
    public void SetContent<T>(int count, OnItemUpdate<T> setter, bool keepPostiton = false) where T : Component
    {
        SetContent(count, new OnItemUpdate((obj, idx) => { setter(obj.GetComponent<T>(), idx); }), keepPostiton);
    }

    public void UpdateContent<T>(OnItemUpdate<T> setter) where T : Component
    {
        UpdateContent(new OnItemUpdate((obj, idx) => { setter(obj.GetComponent<T>(), idx); }));
    }

    public void Reposition<T>(OnItemUpdate<T> setter) where T : Component
    {
        Reposition(new OnItemUpdate((obj, idx) => { setter(obj.GetComponent<T>(), idx); }));
    }

    /// <summary>
    /// Always passes false so the bounds stay those set by SetContent, then updates which rows are
    /// shown.
    /// </summary>
    public override void UpdateScrollbars(bool recalculateBounds)
    {
        base.UpdateScrollbars(false);
        OnContentChanged();
    }

    /// <summary>
    /// Rows are refreshed here only when updateScrollbars is false; otherwise this returns right
    /// after the base call.
    /// </summary>
    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        base.SetDragAmount(x, y, updateScrollbars);
        if (updateScrollbars)
        {
            return;
        }

        OnContentChanged();
    }

    /// <summary>
    /// Reports the first cell of the last snapped row and its data index, wrapped by the loop
    /// offset in looping mode.
    /// </summary>
    void OnContentAligned()
    {
        if (onItemAligned != null)
        {
            int idx = mLastDraggedRow * mCols;
            int k = idx % mObjs.Length;
            Transform t = mObjs[k];
            if (mLoopCount != 0)
            {
                idx = (idx + mLoopIndex) % mLoopCount;
            }
            onItemAligned.Invoke(t, idx);
        }
    }


    /// <summary>
    /// While content is set, keeps bounds marked as calculated so the base check uses the
    /// SetContent bounds instead of measuring the pool.
    /// </summary>
    protected override bool shouldMove
    {
        get
        {
            if (mItemCount >= 0)
            {
                mCalculatedBounds = true;
            }

            return base.shouldMove;
        }
    }
}
