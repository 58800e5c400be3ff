/*
 * Collects Unity log messages into a short list, shows them in a draggable window that a key
 * toggles, and runs typed text commands. HandleLog is registered as the log callback while the
 * component is enabled. It appends each message and drops the oldest past ten. OnGUI draws
 * ConsoleWindow only while show is set. That window lists the messages, reads a command line, and
 * offers Clear and Collapse controls. Each command goes to exeCommand, which matches exact strings
 * to toggle camera effects, terrain foliage, the FPS graph, or the weather time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Console : MonoBehaviour
{
  public static readonly Version version = new Version(1,0); // Helps to check if there is an old version of this script lying around.

  const int margin = 20;
  /// <summary>
  /// The window starts a quarter of the screen width from the left, and its top is 20 px above the
  /// screen edge. For a 1920x1080 screen this gives x=480, width 920 and height 500.
  /// </summary>
  Rect windowRect = new Rect(Screen.width * .25f, -margin, Screen.width * .5f - margin * 2, Screen.height * .5f - margin * 2);
  readonly GUIContent clearLabel = new GUIContent("Clear", "Clear the contents of the console.");
  readonly GUIContent collapseLabel = new GUIContent("Collapse", "Hide repeated messages.");
  Vector2 scrollPos;
  public KeyCode toggleKey = KeyCode.BackQuote; 
  public string command = string.Empty;

  bool show;
  bool collapse;

  // Visual elements:

  const int messageLimit = 10;  // Maximum ammount of messages to hold at any given time.


  /// <summary>
  /// Holds the three arguments of one log callback. Its fields are readonly, so an entry cannot
  /// change after it is recorded.
  /// </summary>
  struct ConsoleMessage
  {
    public readonly string message;
    public readonly string stackTrace;
    public readonly LogType type;

    public ConsoleMessage(string message, string stackTrace, LogType type)
    {
      this.message = message;
      this.stackTrace = stackTrace;
      this.type = type;
    }
  }
  /// <summary>
  /// Entries are kept oldest first; HandleLog adds at the end and trims from the front.
  /// </summary>
  List<ConsoleMessage> entries = new List<ConsoleMessage>();

  void OnEnable()
  {
    // The legacy API holds a single callback, so registering replaces any earlier handler. Passing
    // null in OnDisable removes it.
    Application.RegisterLogCallback(HandleLog);
  }
  void OnDisable()
  {
    Application.RegisterLogCallback(null);
  }
  void Start()
  {
    Destroy(gameObject);
  }

  void Update()
  {
    // GetKeyDown is true only on the frame the key goes down, so one press flips the window once.
    if (Input.GetKeyDown(toggleKey))
    {
      show = !show;
      // Do not test for inverse key being pressed, because the true inverse could be a different char depending on the users' language (ex: ~ and ยบ are the same key using different layouts). 
    }
  }
  void OnGUI()
  {
    if (!show)
      return;

    // Storing the returned rect keeps the position the user dragged the window to; 123456 is the
    // window's fixed ID.
    windowRect = GUILayout.Window(123456, windowRect, ConsoleWindow, "Console");
  }

  /// <summary>Displays a window that lists the recorded messages.</summary>
  /// <param name="windowID">The ID of the window. Unused.</param>
  void ConsoleWindow(int windowID)
  {
    // The scroll position is kept in a field so it persists between GUI passes.
    scrollPos = GUILayout.BeginScrollView(scrollPos);
    // Iterate through the recorded logs.
    for (int i = 0; i < entries.Count; i++)
    {
      var log = entries[i];
      // Combine identical messages if collapse option is chosen.
      if (collapse && i > 0)
      {
        string message = log.message;
        // Only consecutive messages are compared, and only by their text. For example, A, A, B, A
        // is shown as A, B, A.
        if (message == entries[i - 1].message)
        {
          // Particular case occurring when mesages repeat each other. 
          continue;
        }
      }

      // Errors and exceptions are red, warnings are yellow, and all other types, such as Log and
      // Assert, are white.
      switch (log.type)
      {
        case LogType.Error:
        case LogType.Exception:
          GUI.contentColor = Color.red;
          break;
        case LogType.Warning:
          GUI.contentColor = Color.yellow;
          break;
        default:
          GUI.contentColor = Color.white;
          break;
      }

      GUILayout.Label(log.message);
    }
    // Resets the color so the text field and buttons below are not tinted by the last message.
    GUI.contentColor = Color.white;
    GUILayout.EndScrollView();


    // The TextField is cleared.
    command = GUILayout.TextField(command);
    // Works only because Awake sets eatKeyPressOnTextFieldFocus to false; otherwise Return would
    // not reach Input while the field has focus.
    // OnGUI runs more than once a frame; the cleared command is not run again.
    if (Input.GetKeyDown(KeyCode.Return) && command != string.Empty)
    {
      exeCommand(command);
      command = string.Empty;
      GUI.UnfocusWindow();
    }

    // Clear logs bar:

    GUILayout.BeginHorizontal();
    if (GUILayout.Button(clearLabel))
    {
      // Removes every recorded message. New log messages still arrive, because the callback stays
      // registered.
      entries.Clear();
      GUI.UnfocusWindow();
    }
    collapse = GUILayout.Toggle(collapse, collapseLabel, GUILayout.ExpandWidth(false));
    GUILayout.EndHorizontal();

    // The drag area is the top 20 px, 10000 px wide, so the whole title strip works as a handle at
    // any window width.
    GUI.DragWindow(new Rect(0, 0, 10000, 20));
  }

  void HandleLog(string message, string stackTrace, LogType type)
  {
    var log = new ConsoleMessage(message, stackTrace, type);
    entries.Add(log);

    // With messageLimit 10, adding an eleventh entry removes index 0, so the list again holds the
    // ten newest.
    while (entries.Count > messageLimit)
      entries.RemoveAt(0);
  }


  void Awake()
  {
    Input.eatKeyPressOnTextFieldFocus = false;
  }
  
  /// <summary>
  /// Matches the whole string exactly and with case, so "Help" or "help " counts as unknown and
  /// logs a warning. The method is public, so other code can run commands without the window.
  /// </summary>
  public void exeCommand(string c)
  {
    if (c == "help")
    {
      Debug.LogWarning("PRINTING AVAILABLE COMMANDS:");
      // Logged as a warning, so the help text shows yellow in the console.
      Debug.LogWarning("bloomOn............................Turns ON BloomAndFlare post effect.\t\n" +
      		 "bloomOff............................Turns OFF BloomAndFlare post effect.\t\n" +
      		 "AAOn............................Turns ON AntiAliasing post effect.\t\n" +
      		 "AAOff............................Turns OFF AntiAliasing post effect.\t\n" +
      		 "SSAOOn............................Turns ON ScreenSpaceAmbientOcclusion post effect.\t\n" +
      		 "SSAOOff............................Turns OFF ScreenSpaceAmbientOcclusion post effect.\t\n" +
      		 "DOFOn............................Turns ON DepthOfField post effect.\t\n" +
      		 "DOFOff............................Turns OFF DepthOfField post effect.\t\n" +
      		 "volumetricOn............................Turns ON SunShafts post effect and volume lights.\t\n" +
      		 "volumetricOff............................Turns OFF SunShafts post effect and volume lights.\t\n" +
      		 "fpsOn............................Turns ON Frames Per Second graph.\t\n" +
      		 "fpsOff............................Turns OFF Frames Per Second graph.\t\n" +
		     "foliageOn............................Turns ON terrain foliage. \n" +
		     "foliageOff............................Turns OFF terrain foliage. \n" +        
		     "foliageLow............................Turns terrain foliage to LOW QUALITY. \n" +        
		     "foliageMedium............................Turns terrain foliage to MEDIUM QUALITY. \n" +        
		     "foliageHigh............................Turns terrain foliage to HIGH QUALITY. \n" + 
		     "time_0.0............................Set evening. \n" + 
		     "time_0.5............................Set middle pass hour. \n" + 
		     "time_1.0............................Set midnight.");
    }
    else if (c == "foliageOff"){
	    Debug.Log ("Turning off foliage.");
	    // Looks up the scene object named "Terrain"; if there is none, the command does nothing.
	    GameObject Terrain = GameObject.Find("Terrain");
	    if(Terrain != null){
		Terrain terrain = Terrain.GetComponent<Terrain> ();
		// Setting both distances to zero stops trees and details from being drawn at any range.
		terrain.treeDistance = 0;    // The distance at which trees stop rendering (meters).
		terrain.detailObjectDistance = 0;    // Distance at which details such as grass stop being drawn.  Larger values can affect performance.
	    }
    }else if (c == "foliageOn"){
	    Debug.Log ("Turning on foliage.");
	    GameObject Terrain = GameObject.Find("Terrain");
	    if(Terrain != null){
		Terrain terrain = Terrain.GetComponent<Terrain> ();
		terrain.treeDistance = 200;    // The distance at which trees stop rendering (meters).
		terrain.detailObjectDistance = 44;    // Distance at which details such as grass stop being drawn.  Larger values can affect performance.
	    }
    }else if (c == "foliageLow"){
	    Debug.Log ("Turning foliage to LOW quality.");
	    GameObject Terrain = GameObject.Find("Terrain");
	    if(Terrain != null){
		    HM_terrainSettings settings = Terrain.GetComponent<HM_terrainSettings>();
		// setupTerrain takes a reversed index: 2 for low, 1 for medium and 0 for high.
		settings.setupTerrain(2);
	    }
    }else if (c == "foliageMedium"){
	    Debug.Log ("Turning foliage to MEDIUM quality.");
	    GameObject Terrain = GameObject.Find("Terrain");
	    if(Terrain != null){
		    HM_terrainSettings settings = Terrain.GetComponent<HM_terrainSettings>();
		    settings.setupTerrain(1);
	    }
    }else if (c == "foliageHigh"){
	    Debug.Log ("Turning foliage to HIGH quality.");
	    GameObject Terrain = GameObject.Find("Terrain");
	    if(Terrain != null){
		    HM_terrainSettings settings = Terrain.GetComponent<HM_terrainSettings>();
		    settings.setupTerrain(0);
	    }
    }else if (c == "bloomOn"){
      Debug.Log ("Turning on bloom.");
      // Bloom and antialiasing are on the object named "pawnCamera". SSAO, depth of field and sun
      // shafts are on the object named "Camera".
      GameObject fpDesktopCamera = GameObject.Find ("pawnCamera");
      fpDesktopCamera.GetComponent<BloomAndLensFlares>().enabled = true;
    }else if (c == "bloomOff"){

      Debug.Log ("Turning off bloom.");
      GameObject fpDesktopCamera = GameObject.Find ("pawnCamera");
      fpDesktopCamera.GetComponent<BloomAndLensFlares>().enabled = false;

    }else if (c == "AAOn"){
      Debug.Log ("Turning on AA.");
      GameObject fpDesktopCamera = GameObject.Find ("pawnCamera");
      fpDesktopCamera.GetComponent<AntialiasingAsPostEffect> ().enabled = true;

    }else if (c == "AAOff"){
      Debug.Log ("Turning off AA.");
      GameObject fpDesktopCamera = GameObject.Find ("pawnCamera");
      fpDesktopCamera.GetComponent<AntialiasingAsPostEffect> ().enabled = false;

    }else if (c == "SSAOOn"){
      Debug.Log ("Turning on SSAO.");
      GameObject fpDesktopCamera = GameObject.Find ("Camera");
      fpDesktopCamera.GetComponent<SSAOEffect> ().enabled = true;

    }else if (c == "SSAOOff"){
      Debug.Log ("Turning off SSAO.");
      GameObject fpDesktopCamera = GameObject.Find ("Camera");
      fpDesktopCamera.GetComponent<SSAOEffect> ().enabled = false;

    }else if (c == "DOFOn"){
      Debug.Log ("Turning on DOF.");
      GameObject fpDesktopCamera = GameObject.Find ("Camera");
      fpDesktopCamera.GetComponent<DepthOfField34> ().enabled = true;

    }else if (c == "DOFOff"){
      Debug.Log ("Turning off DOF.");
      GameObject fpDesktopCamera = GameObject.Find ("Camera");
      fpDesktopCamera.GetComponent<DepthOfField34> ().enabled = false;

    }else if (c == "volumetricOn"){
      Debug.Log ("Turning on volume lights.");
      GameObject fpDesktopCamera = GameObject.Find ("Camera");
      fpDesktopCamera.GetComponent<SunShafts> ().enabled = true;

    }else if (c == "volumetricOff"){
      Debug.Log ("Turning off volume lights.");
      GameObject fpDesktopCamera = GameObject.Find ("Camera");
      fpDesktopCamera.GetComponent<SunShafts> ().enabled = false;

    }else if (c == "fpsOn"){
      Debug.Log ("Turning on FPS graph.");
      // The FPS graph component sits on the same object as this console.
      gameObject.GetComponent<FPSGraphC> ().enabled = true;

    }else if (c == "fpsOff"){
      Debug.Log ("Turning off FPS graph.");
      gameObject.GetComponent<FPSGraphC> ().enabled = false;

    }else if (c == "time_0.0"){
      Debug.Log ("Setting evening.");
      // weatherTime is set through the weather master's static instance. The help text maps 0.0 to
      // evening, 0.5 to the middle hour and 1.0 to midnight.
      HM_weatherMaster.instance.weatherTime = 0.0f;

    }else if (c == "time_0.5"){
      Debug.Log ("Setting middle pass hour.");
      HM_weatherMaster.instance.weatherTime = 0.5f;
    }else if (c == "time_1.0"){
      Debug.Log ("Setting midnight.");
      HM_weatherMaster.instance.weatherTime = 1.0f;
    }else{
      Debug.LogWarning(c + " : unknown command.");
    }
	  
  }

}
