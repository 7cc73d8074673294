/*
 * Shows a page of dialog text and plays the page wipe animation by sampling it by hand against
 * real time, so it runs even when Time.timeScale is zero. Only one coroutine is tracked at a time,
 * and a new page stops the previous one first.
 */
using UnityEngine;
using System.Collections;

public class UIDialogDisplay : MonoBehaviour {
	
	private const float CHAR_PAUSE_TIME = 0.001f;
	
	public GameObject m_PageWipe;
	public GameObject m_PageMarker;
	
	protected Animation m_PageWipeAnim;
	protected IEnumerator m_Coroutine;
	
	void Awake()
	{
		// The wipe animation lives on the first child of m_PageWipe.
		if(m_PageWipe)
			m_PageWipeAnim = m_PageWipe.transform.GetChild(0).GetComponent<Animation>();
	}
	
	void Start()
	{

	}
	
	public void ShowPage(string message)
	{
		// Stopping the running wipe keeps two coroutines from driving the same AnimationState at
		// once.
		if(m_Coroutine != null)
		{
			StopCoroutine(m_Coroutine);
		}
			
		UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
		if(text)
		{
			text.text = message;
		}
		
		if(m_PageWipeAnim)
		{
			m_Coroutine = PlayRealTimeAnim(m_PageWipeAnim);
			StartCoroutine(m_Coroutine);
		}
	}
	
	private IEnumerator TypeText(string message)
	{
		if(m_PageMarker)
			m_PageMarker.SetActive(false);
			
		UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
		text.text = string.Empty;	
	    foreach (char letter in message.ToCharArray()) 
		{
	        text.text += letter;
	        yield return StartCoroutine(WaitForRealSeconds(CHAR_PAUSE_TIME));
	    }
		
		if(m_PageMarker)
			m_PageMarker.SetActive(true);
			
		m_Coroutine = null;
	}
	
	private IEnumerator WaitForRealSeconds(float time)
     {
         float start = Time.realtimeSinceStartup;
         while (Time.realtimeSinceStartup < start + time)
         {
             yield return null;
         }
     }
	
	private IEnumerator PlayRealTimeAnim(Animation animation) 
	{			
		AnimationState state = null;
		// Only the first clip state is driven; the loop breaks as soon as it has one.
		foreach(AnimationState anim in animation) 
		{
			state = anim;
			break;
		}
		
		bool isPlaying = true;
		float progressTime = 0f;
		float timeAtLastFrame = 0f;
		float timeAtCurrentFrame = 0f;
		float deltaTime = 0f;
		
		animation.Play();
		timeAtLastFrame = Time.realtimeSinceStartup;
		while( isPlaying )
		{
			timeAtCurrentFrame = Time.realtimeSinceStartup;
			deltaTime = timeAtCurrentFrame - timeAtLastFrame;
			timeAtLastFrame = timeAtCurrentFrame;
			
			progressTime += deltaTime;
			// normalizedTime comes from accumulated real time, so 0.3 s into a 1.2 s clip gives
			// 0.25, and Sample applies that pose at once.
			state.normalizedTime = progressTime / state.length;
			animation.Sample();
			
			if (progressTime >= state.length)
			{
				// A looping clip starts over and never ends the coroutine; any other wrap mode
				// ends it after one pass.
				if ( state.wrapMode != WrapMode.Loop )
				{
					isPlaying = false;
				}
				else
				{
					progressTime = 0f;
				}
			}
			
			yield return new WaitForEndOfFrame();
		}

		yield return null;
		
	}
}
