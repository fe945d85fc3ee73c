namespace AnimationOrTween
{
	/// <summary>
	/// Direction to play animation in.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// Signed so that the sign gives the play direction and 0 means flip the current one.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do with the 'disable' parameter when playing the animation.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Sign matches Direction: the object is disabled after playback in that direction ends.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do with the 'enable' parameter when playing the animation.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Zero leaves the object's active state as it is.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
	
	/// <summary>
	/// What causes the tween to start.
	/// </summary>
	
	public enum Trigger
	{
		/// <summary>
		/// The True/False variants fire only on that state; the plain ones fire on both.
		/// </summary>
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
		OnSelectFalse
	}
}
