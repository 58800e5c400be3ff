using UnityEngine;

/// <summary>
/// Keypad terminal. Digits accumulate until codeLength is reached, then the entry is compared with
/// password and "callMe" is sent to this object with the positive or negative string.
/// </summary>
public class HM_codeTerminalMaster : MonoBehaviour {

	//The singleton of this script
	public static HM_codeTerminalMaster instance;

	//All the buttons containig their own scripts
	public HM_codeTerminalButton[] buttons;

	//Here we'll display the code
	public TextMesh txt;
	public string enteredCode =string.Empty;
	public string codeToDisplay = "0000";
	public int codeLength = 4;

	//The password for the terminal
	public string password ="1234";

	//Behaviours----------------
	////Calling other objects' methods
	public string actionInterfaceCall_positive = "true";
	public string actionINterfaceCall_negative = "false";

	//Functions
	void Start () {

		//Make this script a shortcut
		instance = this;

		//Update display
		updateCodeToDisplay();

		//Get a password
		password = string.Empty;

		// Replaces the inspector password with four random digits, each 0 to 9 because the int
		// Random.Range excludes the maximum. The count is fixed at 4, not codeLength.
		for (int i=0; i<4; i++){

			//Add a digit
			password += string.Empty+ Random.Range(0,10);
		}

	}

	//A function that appends a new digit t the code
	public void updateCode(string digit){

		//Append
		enteredCode+=digit;

		//Update display
		updateCodeToDisplay();

		//Check for correctness
		if (enteredCode.Length == codeLength){

			//Check present values
			checkCode();

		}

	}

	//A method that appends eventual zeroes to the actual code before displaying it
	void updateCodeToDisplay(){

		//Re-set
		codeToDisplay = enteredCode;

		//Do appending
		for (int i=enteredCode.Length; i<codeLength; i++){
			// Pads with trailing zeros, so entered "12" with codeLength 4 shows "1200".
			codeToDisplay+= "0";
		}

		//Render it
		txt.text = codeToDisplay;

	}

	//Method that clears the entered code
	public void clearCode(){

		//Reset
		enteredCode= string.Empty;

		//Update display
		updateCodeToDisplay();
	}

	//A function that will check if we're aquiring a correct code
	void checkCode(){
		// The entry is cleared after either outcome, so the next digit starts a new attempt.
		Debug.Log("Checking code...");

		//Success
		if (password == enteredCode){

			//Say!
			Debug.Log("Password correct!");

			//Call representing object
			gameObject.SendMessage("callMe", actionInterfaceCall_positive, SendMessageOptions.DontRequireReceiver);
		}
		else{
			Debug.Log("Password incorrect.");

			//Call representing object
			gameObject.SendMessage("callMe", actionINterfaceCall_negative, SendMessageOptions.DontRequireReceiver);

		}

		//Again after this
		clearCode();



	}

	//A function that makes artihmetic buttons tickable once the player enters the terminal's trigger
	void OnTriggerEnter(Collider other){

		//Player
		if (other.name == "PLAYER"){
			//Change
			foreach(HM_codeTerminalButton button in buttons){

				//Make tickable
				button.canTick = true;

			}
		}
	}

	//Opposite thing happens when the player leaves the terminal's trigger
	void OnTriggerExit(Collider other){

		//Player
		if (other.name == "PLAYER"){
			//Change
			foreach(HM_codeTerminalButton button in buttons){

				//Make untickable
				button.canTick = false;

			}
		}
	}
}
