/*
 * Debug shortcut: releasing the named button grants large amounts of potions, currencies and
 * stones and sets the player's burning gauge to 99, while each configured key adds its value to a
 * GameState entry.
 */
using UnityEngine;

public class Cheat : MonoBehaviour
{
    [System.Serializable]
    public struct GsInfo
    {
        public string m_GsKey;
        public bool m_Stay;
        public KeyCode m_KeyCode;
        public int m_Value;
    }
    public string m_ButtonName;
    public GsInfo[] m_Info;
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        if (ZButton.ButtonUp(m_ButtonName))
        {
            GameState.AddInt( "APotion", 99);
            GameState.AddInt("BPotion", 99);
            GameState.AddInt("CPotion", 99);
            // The totals are clamped to 0..999999999.
            GameState.AddInt("Gold", 999999999, 0, 999999999);
            GameState.AddInt("Dia", 999999999, 0, 999999999);
            GameState.AddInt("Stone", 10000000);
            // Looks up the first Player in the scene at the moment of the press.
            FindObjectOfType<Player>().m_BurningGauge = 99;
        }
        for (int i = 0; i < m_Info.Length; ++i)
        {
            bool succ;
            // m_Stay entries add their value every frame the key is held; the rest add once per
            // press.
            if (m_Info[i].m_Stay)
                succ = Input.GetKey(m_Info[i].m_KeyCode);
            else
                succ = Input.GetKeyDown(m_Info[i].m_KeyCode);
            if (succ)
            {
                GameState.AddInt( m_Info[i].m_GsKey, m_Info[i].m_Value );
            }
        }
    }
}
