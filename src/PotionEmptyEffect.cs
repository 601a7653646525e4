/*
 * Fully desaturates the potion effect image when the count under m_GsKey is exactly 0, otherwise
 * sets saturation to 0.5. It applies this in Start and through the GameState callback.
 */
using UnityEngine;

public class PotionEmptyEffect : MonoBehaviour {
    public string m_GsKey;              //해당 포션 개수 검사할 키
    public ImageHSB m_Hsb;              //포션 effect 색
    private void Awake() {
        GameState.SetIntAction(m_GsKey, OnChange);        
    }

    private void Start() {
        OnChange(GameState.GetInt(m_GsKey, 0));
    }

    private void OnChange(int value) {
        if(value == 0) {
            m_Hsb.SetSaturation(0);
        } else {
            m_Hsb.SetSaturation(0.5f);
        }
    }
}
