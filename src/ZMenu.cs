/*
 * Links visible menu entries into one prev/next chain and highlights each entry by sprite or by
 * color. Only entries that are the topmost UI hit at their own position take part.
 * UpdateNavigation rebuilds the chain, starting from the entry nearest the camera's top-left
 * corner and then repeatedly taking the nearest remaining entry. Rerun it whenever the visible
 * menus change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZMenu : MonoBehaviour {

    public Image m_Image;

    [HideInInspector]
    public Sprite m_SelectedSprite;
    [HideInInspector]
    public Sprite m_NormalSprite;

    [HideInInspector]
    public Color m_SelectedColor = Color.white;
    [HideInInspector]
    public Color m_NormalColor = Color.gray;

    public ZMenu m_PrevMenu;
    public ZMenu m_NextMenu;
    public enum ButtonType {
        Sprite,
        Color,
    }
    public ButtonType m_Type;

    public static ZMenu GetFirstMenu(List<ZMenu> list = null) {
        if (list == null) {
            list = GetSelectableMenu();
        }
        // Returns the entry with no previous link, or null if the list is empty or none matches.
        return list.Find(a => a.m_PrevMenu == null);
    }
    public static ZMenu GetLastMenu(List<ZMenu> list = null) {
        if (list == null) {
            list = GetSelectableMenu();
        }
        return list.Find(a => a.m_NextMenu == null);
    }

    public static void UnSelectAll(List<ZMenu> list = null) {
        if (list == null) {
            list = GetSelectableMenu();
        }
        for (int i = 0; i < list.Count; i++) {
            list[i].Unselect();
        }
    }
    public static void UpdateNavigation() {
        List<ZMenu> list = GetSelectableMenu();
        // 초기화
        for (int i = 0; i < list.Count; i++) {
            list[i].m_PrevMenu = null;
            list[i].m_NextMenu = null;
        }
        
        Bounds cb = CameraUtil.GetBounds(CameraUtil.GetUICamera());

        Vector3 lt = cb.min;
        // lt is the corner with the bounds' smallest x and largest y.
        lt.y = cb.max.y;
        list.Sort((a, b) => {
            Vector3 dira = lt - a.transform.position;
            // z is dropped here so depth doesn't affect which entry starts the chain.
            dira.z = 0;
            Vector3 dirb = lt - b.transform.position;
            dirb.z = 0;
            return dira.magnitude.CompareTo(dirb.magnitude);
        });

        List<ZMenu> sortedList = new List<ZMenu>();
        if (list.Count > 0) {
            // Nearest-neighbour walk: after each pick, the rest are re-sorted by full 3D distance
            // to it and the closest is taken next. For example, buttons at x 0, 1 and 3, starting
            // from 0, are chained 0, 1, 3.
            while (true) {
                sortedList.Add(list[0]);
                list.RemoveAt(0);
                if (list.Count == 0) break;

                Vector3 PivotPos = sortedList[sortedList.Count - 1].transform.position;
                list.Sort((a, b) => {
                    float dira = (PivotPos - a.transform.position).magnitude;
                    float dirb = (PivotPos - b.transform.position).magnitude;
                    return dira.CompareTo(dirb);
                });
            }
        }

        // The ends stay unlinked, so navigation stops at the first and last entries instead of
        // wrapping.
        for (int i = 0; i < sortedList.Count; i++) {
            if (i == 0) {
                sortedList[i].m_PrevMenu = null;
            } else {
                sortedList[i].m_PrevMenu = sortedList[i - 1];
            }

            if (i == sortedList.Count - 1) {
                sortedList[i].m_NextMenu = null;
            } else {
                sortedList[i].m_NextMenu = sortedList[i + 1];
            }
        }
    }

    public static List<ZMenu> GetSelectableMenu() {
        // The raycast filter drops entries that are covered by other UI or lie off screen.
        List<ZMenu> list = new List<ZMenu>(GameObject.FindObjectsOfType<ZMenu>());
        list.RemoveAll(value => {
            return !UIUtil.Raycast(UIUtil.GetUICamera().WorldToScreenPoint(value.transform.position), value.gameObject);
        });
        return list;
    }

    public ZMenu GetNextMenu() {
        return m_NextMenu;
    }

    public ZMenu GetPrevMenu() {
        return m_PrevMenu;
    }

    public void Select() {
        // Both neighbours are cleared, so stepping either way leaves one menu highlighted.
        if (m_PrevMenu != null) {
            m_PrevMenu.Unselect();
        }
        if (m_NextMenu != null) {
            m_NextMenu.Unselect();
        }
        // m_Type decides whether the highlight changes the sprite or the tint; the other property
        // is left alone.
        switch (m_Type) {
            case ButtonType.Sprite:
                m_Image.sprite = m_SelectedSprite;
                break;
            case ButtonType.Color:
                m_Image.color = m_SelectedColor;
                break;
        }
    }

    public void Unselect() {
        switch (m_Type) {
            case ButtonType.Sprite:
                m_Image.sprite = m_NormalSprite;
                break;
            case ButtonType.Color:
                m_Image.color = m_NormalColor;
                break;
        }
    }


    void OnDrawGizmos() {
        // Scene-view lines to the next entry are drawn only while the PlayerPrefs key ZMenuDebug
        // is 1.
        int Debug = PlayerPrefs.GetInt("ZMenuDebug");
        if (Debug == 1) {
            Gizmos.color = Color.red;
            if (m_NextMenu != null) {
                Gizmos.DrawLine(transform.position, m_NextMenu.transform.position);
            }
        }
    }
}
