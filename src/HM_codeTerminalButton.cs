using UnityEngine;

public class HM_codeTerminalButton : MonoBehaviour {

	public bool canTick;

	bool amIHighlighted;

	HighlightableObject ho;

	public HM_codeTerminalMaster master;

	public AudioClip pushSFX;
	
	// Use this for initialization
	void Start () {
		
		ho = gameObject.AddComponent<HighlightableObject>();
		ho.ConstantParams(new Color(1, 1, 1, 0.2f));
		
	}
	
	// Update is called once per frame
	void Update () {

		// Input is checked before the tick gate below, so a button left highlighted when canTick
		// goes off is cleared first and can no longer be pressed.
		if(!canTick && amIHighlighted){
			amIHighlighted = false;
			ho.ConstantOff();
		}

		if(InputManager.instance.GetInputValue("Action") == 1){
			
			if(amIHighlighted){

				master.updateCode(gameObject.name);

				if(pushSFX != null) soundPlayer.instance.playSound(pushSFX, soundPlayer.instance.defaultSettings, Vector3.zero, false);
				
			}

		}

		if(!canTick || HM_pawnInterpolate.instance.isUsing || HM_pawnInterpolate.instance.isFiring || HM_pawnInterpolate.instance.isReloading) return;
		
		
		RaycastHit hit;
		
		// Ray of 3 m from the camera. The negative mask leaves out one layer.
		if(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, 3f, -2048)){

			// Each button needs a focus collider tagged "focusRayTest" and named after the button
			// with "_f" added.
			if(hit.collider.tag == "focusRayTest" && hit.collider.name == gameObject.name + "_f"){

					
				// Highlight and hint fire only on the change of state, not every frame.
				if(!amIHighlighted){
						

					amIHighlighted = true;
					ho.ConstantOn();

					HM_3DHUD.instance.displayHint("to use", "Action", 1);
					
					
				}

			}else{

				if(amIHighlighted){
						
					amIHighlighted = false;
					ho.ConstantOff();
					
					
				}
				
			}
			
		}else{
			
			if(amIHighlighted){
				
				amIHighlighted = false;
				ho.ConstantOff();
						
			}

		}
		

		
	}
}
