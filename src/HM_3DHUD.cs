/*
 * Fades three groups of HUD renderers (hint, dialogue, indication) in and out and sets their text.
 * The display and hide methods only set a group's show and calculate flags. Update then steps that
 * group's fade value toward 1 or 0 on a fixed tick and recolours its renderers until the value
 * reaches an end. The timed variants start a coroutine that later calls the matching hide method,
 * and one static instance persists across scene loads.
 */
using UnityEngine;
using System.Collections;

public class HM_3DHUD : MonoBehaviour 
{
	/// <summary>
	/// Set in Start, so callers that run before this component's Start see null.
	/// </summary>
	public static HM_3DHUD instance;
	
	public Renderer[] hintRenderers;
	public Renderer[] dialogRenderers;
	public Renderer[] indicationRenderers;
	
	public Color visibleTextColor = Color.white;
	public Color invisibleTextColor = Color.black;
	
	public Color visibleBGColor = Color.black;
	public Color invisibleBGColor = Color.black;
	
	private bool showHint;
	private bool showDialog;
	private bool showIndication;
	
	private bool calculateHint;
	private bool calculateDialog;
	private bool calculateIndication;
	
	private float hintLerp;
	private float dialogLerp;
	private float indicationLerp;
	
	/// <summary>
	/// Seconds between fade steps; each step moves a fade value by 0.05, so a full fade takes 20
	/// steps, about one second or a little more.
	/// </summary>
	private float interpolationPeriod = 0.05f;
	
	public TextMesh hintText;
	public fI_GUIdisplay hintKey;
	
	public TextMesh dialogText;
	public TextMesh indicationText;
	
	private float time = 0;
	
	void Start()
	{
		DontDestroyOnLoad(this);
		
		instance = this;
		// Every group starts fully hidden; renderers named "BG" take the background colour and all
		// others the text colour.
		foreach(Renderer r in hintRenderers)
		{
			if(r.name != "BG")
				r.material.color = invisibleTextColor;
			else r.material.color = invisibleBGColor;
		}
		
		foreach(Renderer r in dialogRenderers)
		{
			if(r.name != "BG")
				r.material.color = invisibleTextColor;
			else r.material.color = invisibleBGColor;
		}
		
		foreach(Renderer r in indicationRenderers)
		{
			if(r.name != "BG")
				r.material.color = invisibleTextColor;
			else r.material.color = invisibleBGColor;
		}
	}
	
	void Update()
	{
		time += Time.deltaTime;
		if(time>=interpolationPeriod)
		{
			if(calculateHint)
			{
				if(showHint) hintLerp += 0.05f;
				else hintLerp -= 0.05f;
				
				if(hintLerp<0)
					hintLerp = 0;
				if(hintLerp>1)
					hintLerp = 1;
				
				foreach(Renderer r in hintRenderers)
				{
					if(r.name != "BG")
						r.material.color = Color.Lerp(visibleTextColor, invisibleTextColor, 1-hintLerp);
					else r.material.color = Color.Lerp(visibleBGColor, invisibleBGColor, 1-hintLerp);
				}
				
				// The clamps above make the value land exactly on 0 or 1, so this test does end
				// the fade.
				if(hintLerp == 1 || hintLerp == 0)
					calculateHint = false;
				
			}
			
			if(calculateDialog)
			{
				if(showDialog) dialogLerp += 0.05f;
				else dialogLerp -= 0.05f;
				
				if(dialogLerp<0)
					dialogLerp = 0;
				if(dialogLerp>1)
					dialogLerp = 1;
				
				foreach(Renderer r in dialogRenderers)
				{
					if(r.name != "BG")
						r.material.color = Color.Lerp(visibleTextColor, invisibleTextColor, 1-dialogLerp);
					else r.material.color = Color.Lerp(visibleBGColor, invisibleBGColor, 1-dialogLerp);
				}
				
				if(dialogLerp == 1 || dialogLerp == 0)
					calculateDialog = false;
				
			}
			
			if(calculateIndication)
			{
				if(showIndication) indicationLerp += 0.05f;
				else indicationLerp -= 0.05f;
				
				if(indicationLerp<0)
					indicationLerp = 0;
				if(indicationLerp>1)
					indicationLerp = 1;
				
				foreach(Renderer r in indicationRenderers)
				{
					if(r.name != "BG")
						r.material.color = Color.Lerp(visibleTextColor, invisibleTextColor, 1-indicationLerp);
					else r.material.color = Color.Lerp(visibleBGColor, invisibleBGColor, 1-indicationLerp);
				}
				
				if(indicationLerp == 1 || indicationLerp == 0)
					calculateIndication = false;
				
			}
			
			// Resetting instead of subtracting drops the overshoot, so a slow frame gives one step
			// at most.
			time = 0;
		}
	}
	
	public void displayHint(string txt, string key)
	{	
		hintText.text = txt;
		hintKey.inputKey = key;
		hintKey.updateIcon();
		
		calculateHint = true;
		showHint = true;
		
		// Cancels a pending timed hide so it cannot fade out this new hint; the hint then stays
		// until hideHint is called.
		StopCoroutine("autHideHint");
	}
	
	public void displayHint(string txt, string key, float hideAfter)
	{	
		hintText.text = txt;
		hintKey.inputKey = key;
		hintKey.updateIcon();
		
		calculateHint = true;
		showHint = true;
		
		StopCoroutine("autHideHint");
		// Started by name so the name-based StopCoroutine calls can cancel it.
		StartCoroutine("autHideHint", hideAfter);
		
	}
	
	public void hideHint()
	{		
		calculateHint = true;
		showHint = false;
	}
	
	public void displayDialog(string txt)
	{
		// While a dialogue fade, in or out, is running, a new call is dropped and its text is not
		// shown.
		if(!calculateDialog)
		{
			dialogText.text = txt;
			calculateDialog = true;
			showDialog = true;
		}
		else return;
	}
	
	public void displayDialog(string txt, float hideAfter)
	{
		if(!calculateDialog)
		{
			dialogText.text = txt;
			calculateDialog = true;
			showDialog = true;
	
			// hideDialog cancels the timer, so an older one cannot hide a later dialogue.
			StartCoroutine("autHideDialog", hideAfter);
		}
		else return;
	}
	
	public void hideDialog()
	{
		StopCoroutine("autHideDialog");
		calculateDialog = true;
		showDialog = false;
	}
	
	public void displayIndication(string txt)
	{
		if(!calculateIndication)
		{
			indicationText.text = txt;
			calculateIndication = true;
			showIndication = true;
		}
		else return;
	}
	
	public void displayIndication(string txt, float hideAfter)
	{
		if(!calculateIndication)
		{
			indicationText.text = txt;
			calculateIndication = true;
			showIndication = true;
			
			// Started from the iterator rather than by name, so a name-based StopCoroutine would
			// not cancel it.
			StartCoroutine(autHideIndication(hideAfter));
		}
		else return;
	}
	
	public void hideIndication()
	{
		calculateIndication = true;
		showIndication = false;
	}
	
	/// <summary>
	/// Waits the given seconds, then fades out through the same path as a manual hide.
	/// </summary>
	IEnumerator autHideDialog(float time)
	{
		yield return new WaitForSeconds(time);
		
		hideDialog();
	}
	
	IEnumerator autHideHint(float time)
	{
		yield return new WaitForSeconds(time);
		
		hideHint();
	}

	IEnumerator autHideIndication(float time)
	{
		yield return new WaitForSeconds(time);
		
		hideIndication();
	}
}
