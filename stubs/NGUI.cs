// Replacement for NGUI: the widgets, tweens, grid, centring and drag and drop that the game uses, without drawing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public float alpha = 1;
}

public class UIWidget : UIRect
{
    public int width = 100, height = 100;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIPanel : UIRect { }

/// <summary>Changes the alpha of the panel or widget on its object over the duration.</summary>
public class TweenAlpha : MonoBehaviour
{
    private UIRect target;
    private float from, to, duration, elapsed;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        tween.target = go.GetComponent<UIRect>();
        tween.from = tween.target.alpha;
        tween.to = alpha;
        tween.duration = duration;
        tween.elapsed = 0;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = duration > 0 ? System.Math.Min(1, elapsed / duration) : 1;
        target.alpha = k < 1 ? from + (to - from) * k : to;
        enabled = k < 1;
    }
}

/// <summary>Lays its active children out in one column of cells.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>Nothing scrolls in the stand-in, so the content is always at its start.</summary>
    public void ResetPosition() { }
}

/// <summary>Moves its object so that the chosen child is at the centre, and tells onCenter.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;

    public void CenterOn(Transform target)
    {
        transform.localPosition = Vector3.zero - target.localPosition;
        if (onCenter != null) onCenter(target.gameObject);
    }
}

/// <summary>UICamera sends OnDragStart and OnDragEnd to the object under the touch; hoveredObject is the surface below.</summary>
public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
}

public class UIDragDropRoot : MonoBehaviour
{
    public static Transform root;
}

public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { None }

    public Restriction restriction = Restriction.None;
    protected Transform mTrans;
    protected Collider mCollider;

    protected virtual void Start()
    {
        mTrans = transform;
        mCollider = GetComponent<Collider>();
    }

    protected virtual void OnDragStart() { StartDragging(); }

    protected virtual void OnDragEnd() { OnDragDropRelease(UICamera.hoveredObject); }

    /// <summary>While dragged, the item takes no touches and moves under the drag-and-drop root, if there is one.</summary>
    public virtual void StartDragging()
    {
        mCollider.enabled = false;
        if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mCollider.enabled = true;
    }
}
