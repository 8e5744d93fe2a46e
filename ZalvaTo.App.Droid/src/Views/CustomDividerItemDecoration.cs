/*
 * Draws a thin divider after RecyclerView items and reserves room for it. The divider drawable
 * comes from the theme's list-divider attribute and can be replaced later. GetItemOffsets adds
 * space after each item, below it when vertical and to its right when horizontal, and OnDraw
 * paints the divider inside that space. A flag controls whether the final item also gets a
 * divider.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using A = Android;
using AndroidX.RecyclerView.Widget;

namespace ZalvaTo.App.Droid.Views
{
public class CustomDividerItemDecoration : RecyclerView.ItemDecoration
{
	private Drawable _divider;
	private int _orientation;
	private readonly bool _showLastItem;
	/// <summary>
	/// Left inset applied only to vertical dividers; horizontal dividers ignore it.
	/// </summary>
	private readonly int spacingLeft;
	/// <summary>
	/// Orientation values accepted by SetOrientation; any other value throws.
	/// </summary>
	public static int HORIZONTAL = 0, VERTICAL = 1;

	/// <summary>
	/// Single-entry attribute array, so index 0 in the constructor's GetDrawable call reads the
	/// list-divider drawable.
	/// </summary>
	private static readonly int[] _attr = { A.Resource.Attribute.ListDivider };

	public CustomDividerItemDecoration(Context context, int orientation, bool showlastItem, int spacingLeft = 0)
	{
		// Throws when the current theme supplies no list-divider drawable, so a decoration is
		// never built without one.
		var styledAttributes = context.ObtainStyledAttributes(_attr);
		_divider = styledAttributes.GetDrawable(0);
		if (_divider == null)
			throw new Java.Lang.Exception(
				"@android:attr/listDivider was not set in the theme used for this "
				+ "DividerItemDecoration. Please set that attribute all call setDrawable()");
		styledAttributes.Recycle();
		SetOrientation(orientation);
		this._showLastItem = showlastItem;
		// A spacingLeft of 0 means "use the dividerLineHeight dimension", so an explicit zero
		// inset cannot be requested through this parameter.
		this.spacingLeft = spacingLeft == 0 ? (int)context.Resources.GetDimension(Resource.Dimension.dividerLineHeight) : spacingLeft;
    }


	public void SetOrientation(int orientation)
	{
		if (orientation != HORIZONTAL && orientation != VERTICAL)
			throw new Java.Lang.Exception("Invalid orientation. It should be either HORIZONTAL or VERTICAL");
		_orientation = orientation;
	}

	public void setDrawable(Drawable drawable)
	{
		if (drawable == null)
			throw new Java.Lang.IllegalArgumentException("Drawable cannot be null.");
		_divider = drawable;
    }

	public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
	{
		// With no layout manager there are no decorated bounds to measure, so nothing is drawn.
		if (parent.GetLayoutManager() == null || _divider == null) return;
		if (_orientation == VERTICAL)
			DrawVertical(c, parent);
		else
			DrawHorizontal(c, parent);
	}

	private void DrawVertical(Canvas canvas, RecyclerView parent)
	{
		canvas.Save();
		int left, right;
		// On Lollipop and later, with ClipToPadding set, drawing is clipped to the padded area.
		// Save and Restore keep that clip from leaking into later drawing.
		if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop && parent.ClipToPadding)
		{
			left = parent.PaddingLeft;
			right = parent.Width - parent.PaddingRight;
			canvas.ClipRect(left, parent.PaddingTop, right,
			               parent.Height - parent.PaddingBottom);
		}
		else
		{
			left = 0;
			right = parent.Width;
		}
		int childCount;
		// Without the last-item flag the loop skips the last attached child, which is the last
		// visible row rather than necessarily the last adapter item.
		if (_showLastItem)
			childCount = parent.ChildCount;
		else
			childCount = parent.ChildCount - 1;
		for (int i = 0; i < childCount; i++)
		{
			var child = parent.GetChildAt(i);
			var to = parent.GetLayoutManager().GetDecoratedBottom(child);
			// The divider sits inside the offset reserved below the item. For example, a decorated
			// bottom of 200, a TranslationY of 0 and an intrinsic height of 2 give a top of 198
			// and a bottom of 200.
			int bottom = to + Java.Lang.Math.Round(child.TranslationY);
			var top = bottom - _divider.IntrinsicHeight;
			_divider.SetBounds(left + spacingLeft, top, right, bottom);

			_divider.Draw(canvas);
		}
		canvas.Restore();
	}

	private void DrawHorizontal(Canvas canvas, RecyclerView parent)
	{
		canvas.Save();
		int top, bottom;
		if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop && parent.ClipToPadding)
		{
			top = parent.PaddingTop;
			bottom = parent.Height - parent.PaddingBottom;
			canvas.ClipRect(parent.PaddingLeft, top,
			               parent.Width - parent.PaddingRight, bottom);
		}
		else
		{
			top = 0;
			bottom = parent.Height;
		}
		int childCount;
		if (_showLastItem)
			childCount = parent.ChildCount;
		else
			childCount = parent.ChildCount - 1;
		for (int i = 0; i < childCount; i++)
		{
			var child = parent.GetChildAt(i);
			// Same pattern as the vertical case, but it uses the decorated right edge,
			// TranslationX and the drawable's intrinsic width.
			var to = parent.GetLayoutManager().GetDecoratedRight(child);
			int right = to + Java.Lang.Math.Round(child.TranslationX);
			var left = right - _divider.IntrinsicWidth;
			_divider.SetBounds(left, top, right, bottom);
			_divider.Draw(canvas);
		}
		canvas.Restore();
	}

	public override void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
	{
		if (_divider == null)
		{
			outRect.SetEmpty();
			return;
		}
		// Layout position is compared with the adapter's item count to detect the final item.
		int itemPosition = ((RecyclerView.LayoutParams)view.LayoutParameters).ViewLayoutPosition;
		int itemCount = state.ItemCount;

		// With the flag set, every item gets the full offset, including the last one.
		if (_showLastItem)
		{
			if (_orientation == VERTICAL)
				outRect.Set(0, 0, 0, _divider.IntrinsicHeight);
			else
				outRect.Set(0, 0, _divider.IntrinsicWidth, 0);
			return;
		}
		// Only the item at position itemCount - 1 gets no extra space, so nothing follows the
		// final row.
		if (itemPosition == itemCount - 1)
		{
			outRect.SetEmpty();
			return;
		}
		if (_orientation == VERTICAL)
			outRect.Set(0, 0, 0, _divider.IntrinsicHeight);
		else
			outRect.Set(0, 0, _divider.IntrinsicWidth, 0);



	}
}
}
