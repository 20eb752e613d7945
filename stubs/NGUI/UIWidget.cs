// Stand-in for NGUI's UIWidget: a rectangle of the interface with colour, alpha, depth, size and
// pivot, placed by its transform's localPosition. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField]
	protected Color mColor = Color.white;
	[SerializeField]
	protected Pivot mPivot = Pivot.Center;
	[SerializeField]
	protected int mWidth = 100;
	[SerializeField]
	protected int mHeight = 100;
	[SerializeField]
	protected int mDepth = 0;

	/// Set each time something that would be redrawn changes.
	[System.NonSerialized]
	protected bool mChanged = true;

	/// The draw call that renders the widget: none, as nothing is drawn.
	[System.NonSerialized]
	public UIDrawCall drawCall;

	public Color color
	{
		get { return mColor; }
		set
		{
			if (mColor != value)
			{
				mColor = value;
				MarkAsChanged();
			}
		}
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			if (mColor.a != value)
			{
				mColor.a = value;
				MarkAsChanged();
			}
		}
	}

	/// Where the pivot sits within the rectangle: (0,0) bottom left, (1,1) top right.
	internal Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				MarkAsChanged();
			}
		}
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			int w = Mathf.Max(value, 2);
			if (mWidth != w)
			{
				mWidth = w;
				MarkAsChanged();
			}
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int h = Mathf.Max(value, 2);
			if (mHeight != h)
			{
				mHeight = h;
				MarkAsChanged();
			}
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual Texture mainTexture
	{
		get { return null; }
		set { }
	}

	public virtual Material material
	{
		get { return null; }
		set { }
	}

	public virtual Shader shader
	{
		get { return null; }
		set { }
	}

	/// The four corners in the widget's own space, from bottom left clockwise.
	internal Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth;
			float y0 = -po.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
		}
	}

	/// The four corners in world space, from bottom left clockwise.
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] corners = localCorners;
			Transform t = transform;
			for (int i = 0; i < 4; ++i) corners[i] = t.TransformPoint(corners[i]);
			return corners;
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// Places the rectangle whose bottom left corner is (x, y), in the parent's space.
	public void SetRect(float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Floor(x + width * po.x + 0.5f);
		pos.y = Mathf.Floor(y + height * po.y + 0.5f);
		transform.localPosition = pos;
		this.width = Mathf.FloorToInt(width + 0.5f);
		this.height = Mathf.FloorToInt(height + 0.5f);
	}

	public virtual void MarkAsChanged()
	{
		mChanged = true;
	}

	public void SetDirty()
	{
		MarkAsChanged();
	}

	/// Rounds the position to whole pixels; sprites and textures also take their art's size.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		transform.localPosition = pos;
	}
}
