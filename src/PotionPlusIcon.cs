/*
 * Shows the plus icon while the count under m_PotionKey is 0 or below and hides it otherwise. It
 * checks this in Start and through the GameState callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionPlusIcon : MonoBehaviour {
    public string m_PotionKey;          //체킹할 포션 개수
    public Image m_Image;               //플러스 아이콘 이미지    
    private void Awake() {
        GameState.SetIntAction(m_PotionKey, OnChange);
    }
    private void Start() {
        OnChange(GameState.GetInt(m_PotionKey, 0));
    }
    private void OnChange(int value) {
        if(value <= 0) {
            m_Image.enabled = true;
        } else {
            m_Image.enabled = false;
        } 
    }
}
