/// <summary>
/// Three states with implicit values 0 to 2, so default(STAGESTATE) is INTRO.
/// </summary>
internal enum STAGESTATE {
	INTRO,
	PLAY,
	CLEAR,
}
