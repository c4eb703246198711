using UnityEngine;
using UnityEngine.UI;

public class fps : MonoBehaviour {
    // Attach this to any object to make a frames/second indicator.
    // It calculates frames/second over each m_refreshTime,
    // so the display does not keep changing wildly.
    
    int m_frameCounter = 0  ;
    float m_timeCounter = 0.0f  ;
    float m_lastFramerate = 0.0f ;
    public float m_refreshTime = 0.5f  ;

    void Start()
    {
   
        // The display updates once per second, separately from the 0.5 s sampling window.
        Invoke("showFPS", 1f);
    }

	
	void Update ()
	{
		if( m_timeCounter < m_refreshTime )
		{
			m_timeCounter += Time.deltaTime;
			m_frameCounter++;
		}
		else
		{
			//This code will break if you set your m_refreshTime to 0, which makes no sense.
			m_lastFramerate = (float)m_frameCounter/m_timeCounter;
			m_frameCounter = 0;
			m_timeCounter = 0.0f;
		}
	}
	
	public void showFPS ()
	{
		// Needs an object named "debug_text" with a Text component, otherwise this throws and the
		// refresh loop stops.
		GameObject scoreShow = GameObject.Find ("debug_text");									
		scoreShow.GetComponent<Text>().text = "FPS: " + Mathf.Floor(m_lastFramerate);
		
		Invoke("showFPS", 1f);
	}
	
}
