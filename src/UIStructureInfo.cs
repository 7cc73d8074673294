/*
 * Holds Inspector-assigned arrays of info blocks, name texts and bar images.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStructureInfo : MonoBehaviour
{
    public GameObject[] m_infoBlock;
    public Text[] m_textName;
    public Image[] m_barValueMax;
    public Image[] m_barValue;
}
