/// <summary>
/// Two enums for scripted actions: actionCondition names the event or switch comparison that starts
/// an action, and actionType names what the action does.
/// </summary>
public enum actionCondition{
	OnStart,
	TriggerEnter,
	TriggerExit,
	SwitchEqual,
	SwitchLess,
	SwitchGreater,
	OnDestroy,
	OnCall,
	OnUse
}

public enum actionType{
	/// <summary>
	/// None is the first member, so it is 0 and the default value of any unset actionType field.
	/// </summary>
	None,
	Disable,
	Enable,
	Destroy,
	Call,
	PlayAnimation,
	StopAnimation,
	ChangeAnimationPropereties,
	Wait,
	SwitchAdd,
	SwitchSub,
	SwitchSet,
	
	PlaySound,
	StopSound,
	ChangeSoundPropereties,
	
	SaveGame,
	LoadGame,
	
	ChangeDoorsPropereties,
	
	SetCinematicMode,
	
	ScreenFade,
	
	SetLightPower,
	
	AddWeapon,
	AddFile,
	AddItem,
	
	RemoveWeapon,
	RemoveFile,
	RemoveItem,
	
	ShowHint,
	HideHint,
	
	ShowDialog,
	HideDialog,
	
	ShowIndication,
	HideIndication,
	
	SlendyTrick,
	
	StartHaunting,
	StopHaunting,
	
	ChangeLightProperties,
	
	ExpandAmbient,
	
	PausePlayer,
	UnpausePlayer,
	
	changeWeatherTarget,
	FinishEpisode,
	UnlockAchivement,
	ReturnToMenu,
	killPlayer
}
