namespace AnimationOrTween
{
	/// <summary>
	/// Animation Direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values carry the sign of playback, so casting to int gives -1, 0 or 1.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Condition under which the animation will auto-disable the game object.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values match Direction's, so a Direction cast to int compares directly.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do if the animation is not playing in the Play() function.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Various supported trigger conditions.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
