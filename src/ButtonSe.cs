/*
 * Plays a sound effect on each frame the button on the same object reports a press or a release,
 * chosen by m_Type; Awake must find that button.
 */
using UnityEngine;

public class ButtonSe : MonoBehaviour
{
    public AudioClip m_Se;
    public Type m_Type;

    public enum Type
    {
        Down,
        Up,
    }

    private ZButton m_Button;

    void Awake()
    {
        m_Button = GetComponent<ZButton>();
    }

    void Update()
    {
        switch (m_Type)
        {
            case Type.Down:
                if (m_Button.ButtonDown())
                {
                    Sound.PlaySound(m_Se);
                }
                break;

            case Type.Up:
                if (m_Button.ButtonUp())
                {
                    Sound.PlaySound(m_Se);
                }
                break;
        }
    }
}
