/*
 * Holds references to the texts, buttons, images and bonus icon sprites of the selected-object UI.
 * It has no behaviour of its own; its public fields are serialized by Unity, so they can be
 * assigned in the Inspector and read by other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectedObject : MonoBehaviour
{
    public Text m_ObjectName;
    public Text m_SellPrice;
    public Button m_SellButton;
    public Text m_UpgradePrice;
    public Button m_UpgradeButton;
    public Text m_BonusRange;
    public Text m_BonusDamage;
    public Sprite m_BonusIconDamage;
    public Sprite m_BonusIconPower;
    public Sprite m_BonusIconCarrier;
    public Sprite m_BonusIconDrone;
    public Sprite m_BonusIconFighter;
    public Sprite m_BonusIconSpeed;
    public Button m_EMPButton;
    public Button m_NovaButton;
    public Image m_EMPTimer;
    public Button m_BuildFighterButton;
    public Text m_BuildFighterPrice;
    public Text m_UnitBehaviour;
    public Text m_NumFighters;
    public Image m_FightersTotal;
    public Image m_FightersActive;
    public Button m_CallCarrierButton;
    public Button m_ShowStatsButton;
}
