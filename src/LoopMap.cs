/*
 * Tiles the child sprites of this object into a repeating background that follows the camera.
 * Awake records the existing children, clones them one m_Bounds size away in each enabled
 * direction, and measures the combined sprite area as m_PlayBounds. Each LateUpdate then moves the
 * object, either at fixed speeds or by a fraction of the camera's motion. UpdateLoop then shifts
 * the whole group by one tile whenever an edge of the camera view passes the matching edge of that
 * area.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoopMap : MonoBehaviour
{
    /// <summary>
    /// 水平または垂直を有効にする
    /// </summary>
    public bool m_Horizontal = true, m_Vertical = true;

    /// <summary>
    /// 水平＆垂直スピード
    /// </summary>
    [HideInInspector]
    public float m_Speed;

    /// <summary>
    /// When set, LateUpdate moves the object at m_HorizontalSpeed and m_VerticalSpeed per second.
    /// Otherwise it follows the camera's movement scaled by m_Speed.
    /// </summary>
    public bool m_AutoScroll;
    [HideInInspector]
    public float m_HorizontalSpeed, m_VerticalSpeed;
    /* スプライトのバウンディング */
    public Bounds m_Bounds;

    /* 入れ替わり判定 */
    private Bounds m_PlayBounds;

    /* PlayBoundsの中央とスプライトのポジションの差 */
    private Vector3 m_Center;

    /* カメラの座標 */
    private Vector3 m_PrevCamPos;

    /* スプライトの生成前に子オブジェクトを格納 */
    private List<GameObject> m_OriginList = new List<GameObject>();

    private Transform m_CamTf, m_Tf;

    /*------------------------------------------------------------------------*/

    void Awake()
    {
        m_Tf = transform;
        // Camera.main must exist when Awake runs. The stored position is the baseline for the
        // per-frame camera delta in UpdateSpeed.
        m_CamTf = Camera.main.transform;

        /* カメラの座標を格納 */
        m_PrevCamPos = m_CamTf.position;

        /* スプライトの生成前に子オブジェクトを格納 */
        UpdateOrigin();

        /* 水平方向で生成 */
        if (m_Horizontal)
        {
            // Clones are made only from the children recorded by UpdateOrigin, so the copies made
            // here are never copied again. Offsets come from m_Bounds, so it must already hold one
            // tile's size; for example, width 10 places copies at x +10 and -10.
            CreateClone(m_Bounds.size.x, 0);
            CreateClone(-m_Bounds.size.x, 0);
        }

        /* 垂直方向で生成 */
        if (m_Vertical)
        {
            CreateClone(0, m_Bounds.size.y);
            CreateClone(0, -m_Bounds.size.y);
        }

        /* 斜め方向で生成 */
        if (m_Horizontal && m_Vertical)
        {
            // The diagonal copies fill the corners, giving a 3 by 3 block when both axes loop.
            CreateClone(m_Bounds.size.x, m_Bounds.size.y);
            CreateClone(m_Bounds.size.x, -m_Bounds.size.y);
            CreateClone(-m_Bounds.size.x, m_Bounds.size.y);
            CreateClone(-m_Bounds.size.x, -m_Bounds.size.y);
        }

        /* PlayBoundsの更新を行う */
        UpdatePlayBounds();

        /* ループ処理 */
        UpdateLoop();
    }

    void LateUpdate()
    {
        if (m_AutoScroll)
        {
            AutoScrolling();
        }
        else
        {
            // Movement comes before UpdateLoop, so the loop test uses the position reached this
            // frame.
            UpdateSpeed();
        }

        /* ループ処理 */
        UpdateLoop();
    }

    /// <summary>
    /// PlayBoundsとカメラの入れ替わりの処理を行う
    /// </summary>
    private void UpdateLoop()
    {
        // m_PlayBounds keeps its size. Only its centre is re-anchored to the object's current
        // position, using the offset saved by UpdatePlayBounds.
        m_PlayBounds.center = transform.position + m_Center;
        Bounds viewBounds = CameraUtil.GetBounds(null);
        Vector3 center = m_PlayBounds.center;

        /* 水平方向の入れ替わり*/
        if (m_Horizontal)
        {
            // When the view's right edge passes the play area's right edge, the group moves one
            // tile width right; for example, with tile width 10, x goes from 0 to 10. Each
            // direction can trigger at most one shift per frame.
            if (viewBounds.max.x > m_PlayBounds.max.x)
            {
                transform.Translate(m_Bounds.size.x, 0, 0);
                center.x += m_Bounds.size.x;
                m_PlayBounds.center = center;
            }
            // This test reads the centre that may have just been updated, so after a right shift
            // it compares against the shifted area.
            if (viewBounds.min.x < m_PlayBounds.min.x)
            {
                transform.Translate(-m_Bounds.size.x, 0, 0);
                center.x -= m_Bounds.size.x;
                m_PlayBounds.center = center;
            }
        }

        /* 垂直方向の入れ替わり*/
        if (m_Vertical)
        {
            if (viewBounds.max.y > m_PlayBounds.max.y)
            {
                transform.Translate(0, m_Bounds.size.y, 0);
                center.y += m_Bounds.size.y;
                m_PlayBounds.center = center;
            }
            if (viewBounds.min.y < m_PlayBounds.min.y)
            {
                transform.Translate(0, -m_Bounds.size.y, 0);
                center.y -= m_Bounds.size.y;
                m_PlayBounds.center = center;
            }
        }
    }

    /// <summary>
    /// 子オブジェクトが無ければ生成する
    /// </summary>
    public void AutoCreateChild()
    {
        // Acts only when there are no children. It copies this object's sprite and sorting order
        // onto a new child at the local origin and disables the parent renderer, so only the child
        // is drawn and cloned.
        if (transform.childCount == 0)
        {
            SpriteRenderer origin = GetComponent<SpriteRenderer>();
            if (origin == null)
            {
                return;
            }

            GameObject sprite = new GameObject("LoopSprite");
            SpriteRenderer s = sprite.AddComponent<SpriteRenderer>();
            s.sprite = origin.sprite;
            s.sortingOrder = origin.sortingOrder;

            sprite.transform.parent = transform;
            sprite.transform.localPosition = Vector3.zero;
            sprite.transform.localScale = Vector3.one;

            origin.enabled = false;
        }
    }

    /// <summary>
    /// スプライトのバウンディングを更新する
    /// </summary>
    public void UpdateBounds()
    {
        if (transform.childCount == 0)
            return;

        // Takes the world-space bounds of the first child's renderer only; other children are
        // ignored.
        SpriteRenderer origin = transform.GetChild(0).GetComponent<SpriteRenderer>();
        if (origin == null)
        {
            return;
        }

        m_Bounds = origin.bounds;
    }

    /// <summary>
    /// PlayBoundsの更新
    /// </summary>
    public void UpdatePlayBounds()
    {
        SpriteRenderer[] childSprites = GetComponentsInChildren<SpriteRenderer>();
        // Starting from the first renderer's bounds, rather than an empty Bounds at the origin,
        // keeps the union from stretching to include (0,0,0).
        m_PlayBounds = childSprites.Length > 0 ? childSprites[0].bounds : new Bounds();

        foreach (SpriteRenderer child in childSprites)
        {
            m_PlayBounds.Encapsulate(child.bounds);
        }

        // Storing the offset from the object's position lets UpdateLoop move the area with the
        // object without measuring the sprites again.
        m_Center = m_PlayBounds.center - transform.position;
    }

    /// <summary>
    /// 子オブジェクトを格納
    /// </summary>
    private void UpdateOrigin()
    {
        // This seed from m_Bounds is replaced by UpdatePlayBounds later in Awake.
        m_PlayBounds = m_Bounds;

        for (int i = 0; i < transform.childCount; i++)
        {
            m_OriginList.Add(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// スプライトの新規生成
    /// </summary>
    private void CreateClone(float tx, float ty)
    {
        for (int i = 0; i < m_OriginList.Count; i++)
        {
            // Each clone takes the original's world position, is shifted by (tx, ty) along its own
            // axes, and is then parented to the original's parent with the original's local scale.
            GameObject o = Instantiate(m_OriginList[i]);
            o.transform.position = m_OriginList[i].transform.position;
            o.transform.Translate(tx, ty, 0);
            o.transform.parent = m_OriginList[i].transform.parent;
            o.transform.localScale = m_OriginList[i].transform.localScale;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireCube(m_Bounds.center, m_Bounds.size);
    }

    private void AutoScrolling()
    {
        // Speeds are in units per second, scaled by Time.deltaTime.
        m_Tf.Translate(m_HorizontalSpeed * Time.deltaTime, m_VerticalSpeed * Time.deltaTime, 0);
    }

    private void UpdateSpeed()
    {
        // The layer moves by the camera's delta times m_Speed. For example, a camera moving 2
        // units with m_Speed 0.5 moves the layer 1 unit, so it appears to drift at half the
        // camera's speed.
        if (m_Speed != 0)
        {
            //直前からの移動量を取得
            Vector3 moveFromPreFrame = m_CamTf.position - m_PrevCamPos;
            //カメラ座標を格納
            m_PrevCamPos = m_CamTf.position;

            //移動量にスピードの比率をかける
            if (m_Horizontal)
            {
                transform.Translate(moveFromPreFrame.x * m_Speed, 0, 0);
            }
            if (m_Vertical)
            {
                transform.Translate(0, moveFromPreFrame.y * m_Speed, 0);
            }
        }
    }

}
