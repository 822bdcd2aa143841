/*
 * Holds the UI references that FinalStageUI fills in for one enemy card.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemieCard : MonoBehaviour {

    public Image m_avatar;
    public Text m_name, m_level, m_health, m_energy, m_power;
    public CanvasGroup m_canvasGroup;
}
