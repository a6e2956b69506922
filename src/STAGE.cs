/// <summary>
/// The stages; Game_Manager compares isMeatDino with these values.
/// </summary>
public enum STAGE {
	MEATDINO_1 = 1,
	MEATDINO_2,
	MEATDINO_3,
	MEATDINO_4,
}
