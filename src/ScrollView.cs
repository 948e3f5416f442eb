/*
 * Moves an NGUI scroll view so that a given item position lines up with the view's starting edge,
 * and holds list item data. CScrollFocus.Init must run before SetFocus: it caches the panel, the
 * scroll direction and the starting edge taken from the base clip region. SetFocus then measures
 * against the current clip region and springs the panel to the new place. CListViewItem pairs a
 * data index with its GameObject.
 */
using UnityEngine;

//*************************************************************************
// CScrollFocus
// 스트롤 뷰에서 아이템이 중앙으로 오도록 스크롤 범위를 잡는 기능
//*************************************************************************
[System.Serializable]
public class CScrollFocus
{
    public UIScrollView             m_ScrollView;
    private UIPanel                 m_Panel;
    private float                   m_InitBound;
    private bool                    m_bHorizontal;
    public void Init( )
    {
        m_Panel = m_ScrollView.GetComponent<UIPanel>();
        Vector4 baseRange = m_Panel.baseClipRegion;
        Vector2 clipSize = new Vector2(baseRange.z, baseRange.w);

        if (m_ScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            m_bHorizontal = true;
            // Clip regions are centre-based, so the starting edge is half the width to the left,
            // or half the height upward.
            m_InitBound = -clipSize.x * 0.5f;
        }
        else
        {
            m_bHorizontal = false;
            m_InitBound = clipSize.y * 0.5f;
        }
    }

    public void SetFocus(float position)
    {
        Vector3 drag = new Vector3();
        Vector4 maxRange = m_Panel.finalClipRegion;
        if(m_bHorizontal)
        {
            float fMax = m_InitBound + position;
            float fMin = m_InitBound + maxRange.z * 0.5f;
            // Clamps the target so the panel can't scroll back past its start. Example: width 400
            // gives a bound of -200; with position 500 and clip centre 0, fMax is 300, fMin is 0,
            // and drag.x is 300.
            fMax = Mathf.Max(fMax, fMin);
            drag.x = fMax - maxRange.x;
        }
        else
        {
            float fMax = m_InitBound - position;
            float fMin = m_InitBound - maxRange.w * 0.5f;
            // Y grows upward, so the vertical clamp uses Min where the horizontal one uses Max.
            fMax = Mathf.Min(fMax, fMin);
            drag.y = fMax - maxRange.y;
        }

       // Subtracting the drag moves the content the other way, and SpringPanel eases it there with
       // a strength of 8.
       SpringPanel.Begin(m_Panel.cachedGameObject, m_Panel.cachedTransform.localPosition - drag, 8f);

     }
}
// ScrollFocus
//*************************************************************************



//*************************************************************************
// CListViewItem
// 리스트 뷰의 아이템 정보
//*************************************************************************
public class CListViewItem
{

    public int                      m_Index;            // 데이터 인덱스
    public GameObject               m_GameObject;       // 공간을 차지한다.
}
// ListViewItem 끝
//*************************************************************************
