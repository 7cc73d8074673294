using UnityEngine;

public class UINumberDisplay : MonoBehaviour
{	
	protected int m_Value;
	
	protected int m_LerpStartValue;
	public float m_ChangeTime = 0.5f;
	protected float m_LerpTimer;
	
	protected UnityEngine.UI.Text m_Text;

	// Use this for initialization
	void Start ()
	{
		m_LerpTimer = m_ChangeTime; // Assume we are as up to date as we will ever be.
		
		m_Text = GetComponent<UnityEngine.UI.Text>();
		
		SetText(m_Value);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_LerpTimer < m_ChangeTime)
		{
			m_LerpTimer += Time.deltaTime;
			
			if(m_LerpTimer >= m_ChangeTime)
			{
				m_LerpTimer = m_ChangeTime;
				
				SetText(m_Value);
			}
			else
			{
				// Counts from the old value to the new one over m_ChangeTime. For example, 100 to
				// 200 at 0.25 of 0.5 s shows 150.
				SetText((int)Mathf.Lerp(m_LerpStartValue, m_Value, m_LerpTimer / m_ChangeTime));
			}
		}
	}

	public void SetValue(int newValue)
	{
		if(newValue != m_Value)
		{
			// A change restarts the count from the previous target, not from the number currently
			// shown.
			m_LerpStartValue = m_Value;
			m_LerpTimer = 0;
			
			m_Value = newValue;
		}
	}
	
	protected void SetText(int value)
	{
		if(m_Text)
		{
			m_Text.text = value.ToString();
		}
	}
}
